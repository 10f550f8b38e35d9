/*
 * Manages the four corner Beacons of one building and tells a moving unit which corner to head
 * for. Start may turn the building a random quarter turn, renames it, caches renderer materials
 * and the Beacon1–Beacon4 children, and passes its position to a notice component on SepAI.
 * ActiveBeacon first asks every beacon for a direct route through its corner. Only if none exists
 * does it ask for two-corner detours, and then it reports the choice to the unit's
 * movementManager. When activeBeacon is false, trigger events instead tell RED or BLUE units
 * whether they are inside this object.
 */
using UnityEngine;

[System.Serializable]
public class BeaconManage : MonoBehaviour {
	private float dismin = Mathf.Infinity;
	private object[] Dis = new object[5];

	private string UnitScript = "movementManager";
	private int unitInBuild;
	/// <summary>
	/// Slots 1–9 match build1–build9, and slot 0 stays empty.
	/// </summary>
	private object[] buildMate = new object[10];

	//変更される値===============
	public bool activeBeacon = true ;
	public bool abTGT = true;  // 建物が選択されたらActv2
	public bool randomRotate = true;


	public GameObject build1;
	public GameObject build2;
	public GameObject build3;
	public GameObject build4;
	public GameObject build5;
	public GameObject build6;
	public GameObject build7;
	public GameObject build8;
	public GameObject build9;

	/// <summary>
	/// Indexed 1–4 by corner number, and slot 0 stays empty.
	/// </summary>
	private Transform[] beacons = new Transform[5] ;

	//==========================
	public virtual void Start() {
		if( randomRotate )
		{
			// A roll below 0.25, 0.5 or 0.75 sets the yaw to 90, 180 or 270 degrees; a roll of
			// 0.75 or more keeps the current yaw.
			float roll = Random.value ; 
			if( roll < 0.25f )
			{
				Vector3 angles = transform.eulerAngles ;
				angles.y = 90 ;
				transform.eulerAngles = angles ;
			}
			else if( roll < 0.5f )
			{
				Vector3 angles = transform.eulerAngles ;
				angles.y = 180 ;
				transform.eulerAngles = angles ;
			}
			else if( roll < 0.75f )
			{
				Vector3 angles = transform.eulerAngles ;
				angles.y = 270 ;
				transform.eulerAngles = angles ;
			}
		}

		//name
		name = "BLD" + Random.Range(0,50000);
		//build material
		if(build1!=null)
			buildMate[1] = build1.renderer.material;
		if(build2!=null)
			buildMate[2] = build2.renderer.material;
		if(build3!=null)
			buildMate[3] = build3.renderer.material;
		if(build4!=null)
			buildMate[4] = build4.renderer.material;
		if(build5!=null)
			buildMate[5] = build5.renderer.material;
		if(build6!=null)
			buildMate[6] = build6.renderer.material;
		if(build7!=null)
			buildMate[7] = build7.renderer.material;
		if(build8!=null)
			buildMate[8] = build8.renderer.material;
		if(build9!=null)
			buildMate[9] = build9.renderer.material;
		//beacon child
		beacons[1] = transform.Find("Beacon1");
		// Each child must exist and carry a Beacon component, because ActiveBeacon indexes all
		// four.
		beacons[2] = transform.Find("Beacon2");
		beacons[3] = transform.Find("Beacon3");
		beacons[4] = transform.Find("Beacon4");

		//箱を選択すると光る.
		if( abTGT )
		{
			// SepAI is looked up by name, and if it is missing only a log message is written.
			if( GameObject.Find("SepAI" ) != null )
				( (notice)GameObject.Find("SepAI" ).GetComponent("notice") ).ABTGT( transform.position ) ;
			else
				Debug.Log("beacon cant find sepAI");
		}
	}

	//==========================
	public virtual void Update() {
	}

	//==========================
	//=======Beacon.Check getpos
	public virtual  void  ActiveBeacon( object unitObject, object pos ) {
		// Does nothing while activeBeacon is false.
		if( activeBeacon )
		{
			Transform nearestBeacon = null ;
			Transform nextBeacon = null ;
			bool noDirectRoute = true;
			float minDis = Mathf.Infinity;
			object routeLength = null ;
			noDirectRoute = true;
			// Every beacon runs Check here, which also stores the flags and positions that the
			// detour pass relies on.
			for(int i=1;i<=4;i++)
			{
				routeLength = ( (Beacon)beacons[i].GetComponent("Beacon") ).Check( unitObject, pos ) ;
				if( routeLength != null )
				{
					noDirectRoute = false ;
					// The smallest total wins, so with totals 30, null, 25, null the third beacon
					// is chosen.
					if( minDis > (float)routeLength )
					{
						minDis = (float)routeLength ;
						nearestBeacon = beacons[i] ;
					}
				}
			}
			// When at least one direct route exists, the unit gets this building's name and the
			// chosen corner's position.
			if( !noDirectRoute )
				( (movementManager)TransformOf(unitObject).GetComponent(typeof(movementManager)) ).BeaconManageReport1( gameObject.transform.name , nearestBeacon.transform.position ) ;
			else
			{
				minDis = Mathf.Infinity;
				object detourLength = null ;
				for(int i=1;i<=4;i++)
				{
					detourLength = ( (Beacon)beacons[i].GetComponent("Beacon") ).CheckRoute();
					// Null and zero detours are skipped.
					if( detourLength != null && (float)detourLength != 0 )
					{
						if( minDis > (float)detourLength ) // Min < Check
						{
							minDis = (float)detourLength ;
							nearestBeacon = beacons[i] ;
						}
					}
				}
				if( nearestBeacon != null )
				{
					// The neighbour is found among this building's children by the name the chosen
					// beacon stored in CheckRoute.
					nextBeacon = transform.Find( (string)( (Beacon)nearestBeacon.GetComponent("Beacon") ).TellPRoute() ) ;

					Debug.Log( name + ":" + nearestBeacon.name + ":" + nextBeacon.name ) ;

					( (movementManager)TransformOf(unitObject).GetComponent(typeof(movementManager)) ).BeaconManageReport2( gameObject.transform.name , nearestBeacon.transform.position , nextBeacon.transform.position ) ;
				}
				else
					Debug.Log( "canr find beacon" ) ;
			}
		}
	}

	//=========================
	public virtual void OnTriggerEnter( Collider other ) {
		// Only while activeBeacon is false does the entering unit's movementManager receive this
		// object.
		if( other.tag == "RED" || other.tag == "BLUE")
			if( !activeBeacon )
				( (movementManager)other.GetComponent(UnitScript) ).Forest( gameObject ) ;
	}

	//=========================
	public virtual void OnTriggerExit( Collider other ) {
		// Passes null, undoing what OnTriggerEnter set.
		if( other.tag == "RED" || other.tag == "BLUE")
			if( !activeBeacon )
				( (movementManager)other.GetComponent(UnitScript) ).Forest( null ) ;
	}

	//=========================
	public virtual void OnTriggerStay( Collider other ) {
	}

	//=========================
	public virtual  void  BuildingTransparent(object i) {
	}

	//=========================
	private static Transform TransformOf( object o ) {
		GameObject go = o as GameObject;
		if( go != null )
			return go.transform;
		return ((Component)o).transform;
	}

	//以下、初期化用の関数.
	//==========================
	public virtual void Main() {
	}
}
