/*
 * A rotating radar for a unit that lets it dodge obstacles. While on, Update spins the object
 * about Y and raycasts forward to set detected to "obs" or "none". CalBestAngle, called from
 * elsewhere, records clear headings while the front range is "short". Every scanTime seconds it
 * turns the best heading into an X/Z dodge vector for the root's movementManager, then resets its
 * state.
 */
using UnityEngine;

[System.Serializable]
public class RADAR2 : MonoBehaviour {
	private string UnitScript = "movementManager";

	private Transform ROOT;

	public float radarRngA = 20.0f;
	private float scanSpd = 720.0f;
	private float rayInterval = 3.0f;
	private int prAng;

	private string detected = "none";
	private string detectedL = "none";

	private float nextScanTime;
	private float scanTime = 2f;
	private bool backScan = false;
	private bool radarOn = false;

	private int ObsAng;
	private int noObsAng;
	private float recmndGoAng = 180;
	private float Xpos;
	private float Zpos = 1;

	private bool detectOnlyOk = false;
	private object frontObsRng;
	private float minDistoBobs = Mathf.Infinity;
	private object hitObsName;
	private bool ignoreObsB = false;
	public virtual void  Start (){
		nextScanTime = Time.time + scanTime;
		radarOn = true;

		ROOT = transform.root;

		// Units that take the forest action use a different layer mask below.
		if ((((movementManager)ROOT.GetComponent (UnitScript)).ForestActionCheck ())) {
			ignoreObsB = true;
		}
	}
	public virtual void  Update (){
		if(radarOn){
		//Scan
		detected = "none";
		detectedL = "none";

		// Rotation comes from Time.time, so 720 degrees per second gives two full sweeps each
		// second.
		transform.rotation = Quaternion.AngleAxis (Time.time * scanSpd, new Vector3 (0, 1, 0));

		Vector3 bottomR = transform.position + transform.TransformDirection (new Vector3 (-1, 0, 0) * rayInterval);

		RaycastHit[] hits = null; 

		if(!ignoreObsB){
		// Every layer except 13 is hit; hits on the root itself, ground or STEALTH objects are
		// ignored.
		hits = Physics.RaycastAll (transform.position, transform.forward, radarRngA, ~(1 << 13));
		
		for(var i=0;i<hits.Length;i++){
				if (hits[i].collider.name != ROOT.name && hits[i].collider.tag != "ground" && hits[i].collider.tag != "STEALTH"){
					detected = "obs";
					
					Debug.DrawLine(bottomR, hits[i].transform.position, Color.red);
				}
			}
		}
		else{
			
			// This mask skips layers 11 and 12 instead.
			hits = Physics.RaycastAll (transform.position, transform.forward, radarRngA, ~((1<<12)|(1<<11)));
			
			for(var i=0;i<hits.Length;i++){

				if (hits[i].collider.name != ROOT.name && hits[i].collider.tag != "ground" && hits[i].collider.tag != "STEALTH"){
					detected = "obs";
					Debug.DrawLine(bottomR, hits[i].transform.position, Color.red);
				}
			
			}
		
		}
		}
	}
	public virtual void  CalBestAngle ( object i  ,   object n  ){
		frontObsRng = i;

		if(Equals(frontObsRng, "short")) {
			
			if(detected == "none"){
			
				noObsAng = (int)transform.localEulerAngles.y;	//yのみであることに注意
					
				// Keeps the clear heading nearest 0 degrees, measured as min(a, 360 - a). For
				// example, from the reset value 180 (distance 180), a clear 350 (distance 10)
				// replaces it.
				if(noObsAng < 180 && noObsAng < Mathf.Min(recmndGoAng, 360 - recmndGoAng)) recmndGoAng = noObsAng;
				else if (noObsAng >= 180 && 360 - noObsAng < Mathf.Min(recmndGoAng, 360 - recmndGoAng)) recmndGoAng = noObsAng;
			}
			else if(detected == "obs") ObsAng = (int)transform.localEulerAngles.y;
		}
		if(Time.time > nextScanTime ){
			nextScanTime = Time.time + scanTime;

			float _ang;
			_ang = recmndGoAng;
			
			// Example: recmndGoAng 30 gives -60, which becomes 60, or about 1.047 rad. Then Xpos =
			// 0.5 and Zpos = 0.5 * tan = 0.866, which equals the sine.
			_ang -= 90;	//コリジョンの配置から-90する
			
			if(_ang < 0) _ang = -_ang; 
			else _ang = 360 - _ang;
			
			float rad = _ang / 360 * 2 * Mathf.PI;
			
			//ラジアンに変換すればきれいな円二当てはまるようになる
			
			if(recmndGoAng <= 120 || recmndGoAng >= 240){		//進行が困難な方向に壁を出したら折り返して逆に進む
				Xpos = Mathf.Cos (rad);
				Zpos = Xpos * Mathf.Tan (rad);
				
				((movementManager)ROOT.GetComponent (UnitScript)).CalDoDodge (Xpos, Zpos);

			}
			
			// Resetting to 180, the worst score, makes the next window pick a fresh heading.
			recmndGoAng = 180;

			minDistoBobs = Mathf.Infinity;
			hitObsName = null;
			detectOnlyOk = false;
		}

	}
	public virtual void  BackScan ( object i  ){
		// The 180-degree turn happens only when the requested state differs from the current one.
		if (backScan == false && (bool)i == true || backScan == true && (bool)i == false) {
			backScan = (bool)i;
			transform.Rotate (0, 180, 0);
		}
	}
	public virtual void  RadarOn ( object i  ){
		radarOn = (bool)i;
	}
	public virtual void  Main (){}
}
