/*
 * Marks one corner of a building's box collider and uses raycasts on layer 9 to test whether a
 * unit and its destination can both be reached in a straight line from that corner. Start places
 * the beacon using the digit in its name and records the names of its two neighbouring corners.
 * Check must run before CheckRoute, because CheckRoute reads the positions and reachability flags
 * that Check leaves behind. CheckRoute then picks the cheaper detour through a neighbour and
 * stores that neighbour's name, which TellPRoute returns.
 */
using UnityEngine;

[System.Serializable]
public class Beacon : MonoBehaviour {
	private bool RoadtoDes = false;
	public int initialYpos;

	private bool RoadtoUnit = false;

	/// <summary>
	/// Leg lengths to the destination and to the unit, set by Check except when its ray hits the
	/// parent building.
	/// </summary>
	private float DisDes;
	private float DisUnit;

	private string myNum;

	private Vector3 myRightPos;
	private Vector3 myLeftPos;

	private Vector3 pos;
	private Vector3 unitPos;

	private object unit;

	private object minB;

	private string myRight;
	private string myLeft;

	//===========================
	public virtual void OnDrawGizmosSelected() {
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position,1.0f);
	}

	//===========================
	public virtual void Start() {
		Vector3 boxSize = ( (BoxCollider)transform.root.GetComponent("BoxCollider") ).size;

		int margin = 10;
		// The seventh character of the name is the corner number, so "Beacon3" yields "3". A name
		// without a digit 1–4 there leaves position and neighbours unset, and a name shorter than
		// seven characters throws.
		myNum = transform.name.Substring(6,1);
		// Corners sit margin units outside the collider, so a box 20 wide gives x = 20 / 2 + 10 =
		// 20.
		float x = boxSize.x / 2 + margin;
		float z = boxSize.z / 2 + margin;

		int y = initialYpos ;
		// Going round the box as 1 (+x,+z), 2 (+x,-z), 3 (-x,-z), 4 (-x,+z), each corner's right
		// and left neighbours are the adjacent corners.
		switch(myNum)
		{
			case "1":
				myRight = "Beacon4";
				myLeft = "Beacon2";
				transform.localPosition = new Vector3( x , y , z );
				break;
			case "2":
				myRight = "Beacon1";
				myLeft = "Beacon3";
				transform.localPosition = new Vector3( x , y , -z );
				break;
			case "3":
				myRight = "Beacon2";
				myLeft = "Beacon4";
				transform.localPosition = new Vector3( -x , y , -z );
				break;
			case "4":
				myRight = "Beacon3";
				myLeft = "Beacon1";
				transform.localPosition = new Vector3( -x , y , z );
				break;
		}
	}

	//===========================
	public virtual void Update() {
	}

	//===========================
	[Boo.Lang.DuckTyped()]
	public virtual  object  Check( object un , object p ) {
		float myDis = 0;
		// The flags are cleared first, so a ray that hits the parent collider counts as blocked.
		RoadtoDes = false;
		RoadtoUnit = false;

		pos = (Vector3)p;
		// Flattening the target to the beacon's height keeps the ray level.
		pos.y = transform.position.y ;
		transform.LookAt(pos);
		myDis = Vector2.Distance(new Vector2(pos.x, pos.z), new Vector2(transform.position.x, transform.position.z));
		// A zero length is raised to 1 so the ray still has length when the target is straight
		// above or below.
		if( myDis == 0 )
			myDis = 1 ;
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 
				(myDis), 1<<9 ) ) {
			// A hit on another layer-9 collider blocks the leg, and a hit on the parent also
			// leaves the flag false but keeps the previous DisDes.
			if (hit.collider.transform != transform.parent) {
				DisDes = (float)SimpleDis( pos , transform.position );
				Debug.DrawLine(transform.position , transform.TransformPoint(Vector3.forward * 100) , Color.cyan );
				RoadtoDes = false;
			}
		}
		else{
			DisDes = (float)SimpleDis( pos , transform.position );
			Debug.DrawLine(transform.position , transform.TransformPoint(Vector3.forward * 100) , Color.cyan );
			RoadtoDes = true;
		}

		// The same test is repeated toward the unit, which leaves the beacon facing the unit
		// afterwards.
		unitPos = TransformOf(un).position;
		unitPos.y = transform.position.y ;
		transform.LookAt(unitPos);
		myDis = Vector2.Distance(new Vector2(unitPos.x, unitPos.z), new Vector2(transform.position.x, transform.position.z));
		if( myDis == 0 )
			myDis = 1 ;
		if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, (myDis), 1<<9) ) {
			if (hit.collider.transform != transform.parent) {
				DisUnit = (float)SimpleDis( unitPos , transform.position );
				Debug.DrawLine(transform.position , transform.TransformPoint(Vector3.forward * 100) , Color.cyan );
				RoadtoUnit = false;
			}
		}
		else{
			DisUnit = (float)SimpleDis( unitPos , transform.position );
			Debug.DrawLine(transform.position , transform.TransformPoint(Vector3.forward * 100) , Color.cyan );
			RoadtoUnit = true;
		}

		// Returns the boxed sum only when both legs are clear: 12 to the destination plus 8 to the
		// unit gives 20. Otherwise it returns null.
		return ( RoadtoDes && RoadtoUnit )? (object)( DisDes + DisUnit ) : null;
	}

	//================================
	public virtual  object  CheckRoute() {
		// Applies only when the unit is reachable but the destination is not, and it uses the
		// positions stored by the last Check.
		if( ( !RoadtoDes && RoadtoUnit ) )
		{
			myRightPos = transform.parent.transform.Find(myRight).transform.position;
			myLeftPos = transform.parent.transform.Find(myLeft).transform.position;
			float dr = 0 ;
			float dl = 0 ;
			float shortest = Mathf.Infinity ;

			// Each detour runs unit to this corner, this corner to the neighbour, then neighbour
			// to destination.
			dr = (float)SimpleDis( transform.position , unitPos ) + (float)SimpleDis( transform.position , myRightPos ) + (float)SimpleDis( pos , myRightPos ) ;
			dl = (float)SimpleDis( transform.position , unitPos ) + (float)SimpleDis( transform.position, myLeftPos ) + (float)SimpleDis( pos, myLeftPos	 ) ;

			// On equal lengths the left neighbour wins.
			if( dr < dl )
			{
				shortest = dr ;
				minB = myRight ;
			}
			else
			{
				shortest = dl ;
				minB = myLeft ;
			}

			return ( shortest != 0 )? (object)shortest : null;
		}
		else
			return null;
	}

	//===========================
	[Boo.Lang.DuckTyped()]
	public virtual  object  SimpleDis( object p1 , object p2 ) {
		// Full 3D distance, returned boxed as a float.
		return ( (Vector3)p2 - (Vector3)p1 ).magnitude ;
	}

	//===================================
	public virtual  object  TellPRoute() {
		return minB ;
	}

	//===========================
	private static Transform TransformOf( object o ) {
		// Accepts a GameObject or any Component; anything else makes the cast throw.
		GameObject go = o as GameObject;
		if( go != null )
			return go.transform;
		return ((Component)o).transform;
	}

	//以下、初期化用の関数.
	//===========================
	public virtual void Main() {
	}
}
