/*
 * Drives a rotating turret that aims at a target handed to it by the unit's root movementManager
 * script and fires up to two weapons. AtkTarget or AimTarget set the target and whether firing is
 * allowed. Update then turns toward the target each frame and, once within five degrees, fires
 * weapon 1 on its timer and weapon 2 when the target is in range. Fire spawns a muzzle effect and
 * then either a projectile, which gets the target through its shell component, or a timed beam
 * that damages everything along a raycast. Bursts repeat through coroutines, and many calls go to
 * the root script by name: ForestActionCheck, Squad, ShowForest, DecreaseCtrl and TurretonFire.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class Turret : MonoBehaviour
{

	/// <summary>
	/// Current target: non-null makes Update aim and fire, null makes it ease back to
	/// initialRotation. It is read through runtime property lookups, but a beam shot casts it to
	/// GameObject.
	/// </summary>
	private object TGT;
	private Transform ROOT;

	private string UnitScript = "movementManager";
	public float turretRotateSpd  = 0.5f ;
	public GameObject  projectile1 ;

	public GameObject  fireEffect1 ;

	public AudioClip  fireSnd1 ;

	public float BasicfireRate  = 2 ;

	public int burst ;
	public float burstRate  = 1 ;



	public bool solidFireEffect ;
	private bool beamFiring ;
	private GameObject beamTGT ;
	private LineRenderer lineRenderer ;

	public GameObject  projectile2 ;

	public GameObject  fireEffect2 ;

	public AudioClip  fireSnd2 ;

	public int Rng ;
	public float BasicfireRate2  = 2 ;

	public int burst2 ;
	public float burstRate2  = 1 ;

	public bool anime ;
	public AnimationClip  idle ;
	public AnimationClip  fire1start ;
	public AnimationClip  fire1firing ;
	public AnimationClip  fire1end ;
	public float fire1sec  = 1 ;
	public AnimationClip  fire2start ;
	public AnimationClip  fire2firing ;
	public AnimationClip  fire2end ;
	public float fire2sec  = 1 ;
	public bool beam1 ;
	public float beamSec  = 3 ;
	public float beamW  = 1.0f;
	public int beamDmgType  = 1 ;
	public int beamDmg  = 100 ;
	public int  beamPanic  = 150 ;
	public int randomDmg  = 30 ;
	public int beamRng  = 200 ;

	public bool verticalFire ;
	/// <summary>
	/// Rng squared, set in Start and compared with Dis to gate weapon 2.
	/// </summary>
	private object RNG;

	/// <summary>
	/// Distance passed in by AtkTarget and forwarded to every shell.
	/// </summary>
	private object Dis ;


	/// <summary>
	/// Set in Start when the root script's ForestActionCheck returns true; it lets the turret fire
	/// without the ShowForest check.
	/// </summary>
	private bool ignoreObsB;

	/// <summary>
	/// Seconds between weapon 1 volleys; AtkTarget recomputes both rates as the basic rate times
	/// its delay.
	/// </summary>
	private float fireRate ;
	private float fireRate2 ;
	private int crrntBurstCount  =  0;

	private int crrntBurstCount2  =  0;

	private object gunPoint ;

	/// <summary>
	/// True only after AtkTarget; AimTarget clears it so the turret tracks without firing.
	/// </summary>
	private bool atkOK ;
	private bool moving ;


	private float nextFire ;

	private float nextFire2 ;

	private object initialRotation ;
	private bool squad ;

	public GameObject audioBox ;


	public Turret ()
	{
		fireRate = BasicfireRate;
		fireRate2 = BasicfireRate2;
	}

	public  virtual IEnumerator Start ()
	{
		initialRotation = transform.localRotation;
if(anime){
			if(idle!=null)animation.AddClip(idle, "idle");
			if(fire1start!=null)animation.AddClip(fire1start, "fire1start");
			if(fire1firing!=null)animation.AddClip(fire1firing, "fire1firing");
			if(fire1end!=null)animation.AddClip(fire1end, "fire1end");

			if(fire2start!=null)animation.AddClip(fire2start, "fire2start");
			if(fire2firing!=null)animation.AddClip(fire2firing, "fire2firing");
			if(fire2end!=null)animation.AddClip(fire2end, "fire2end");
		}
		ROOT = transform.root;
		gunPoint = transform.Find("gunPoint");

		// ForestActionCheck is called only once here, so a later change in the root script does
		// not update ignoreObsB.
		if(RuntimeServices.ToBool(UnityRuntimeServices.Invoke(ROOT.GetComponent(UnitScript), "ForestActionCheck", new object[0], typeof(MonoBehaviour))))ignoreObsB = true;
		Dis = 0;
		// For example, Rng 10 gives 100.
		RNG = Rng * Rng;
		if(beam1){
			lineRenderer = (LineRenderer)GetComponent("LineRenderer");
			lineRenderer.SetColors(Color.white, Color.black);
			lineRenderer.SetWidth(beamW*1.5f, beamW);
			// The beam line stays hidden until BeamFireStart shows it.
			lineRenderer.renderer.enabled = false;
		}
		// Squad is read only after this wait, so squad stays false and FireGo is not called during
		// the first second.
		yield return new WaitForSeconds ( 1 );
		squad = RuntimeServices.UnboxBoolean(UnityRuntimeServices.Invoke(ROOT.GetComponent(UnitScript), "Squad", new object[0], typeof(MonoBehaviour)));

	}

	public  virtual void Update ()
	{

		if(!RuntimeServices.EqualityOperator(TGT, null)){




			Vector3 vec  = transform.InverseTransformPoint( (Vector3)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(TGT, "transform"), "position"));






			// Target's yaw in the turret's local frame, in degrees (57.29578 is 180/pi); 0 is
			// straight ahead along local z, and positive is to the right.
			float angle  = (float)(Mathf.Atan2(vec.x , vec.z) * 57.29578);

			// Turns turretRotateSpd degrees per frame until the target is within ±5°, and fires
			// only inside that window; verticalFire skips aiming and always takes the firing
			// branch.
			if (verticalFire == false && !(angle<=5  &&angle>= -5)  ){
				if (angle<0){
					transform.Rotate(0 , -turretRotateSpd , 0);
					
				}
				else{
					transform.Rotate( 0 , turretRotateSpd , 0 );
				}
			}
			else{
				// nextFire holds the last shot time, so this waits fireRate seconds after it.
				if( Time.time>(  nextFire+ fireRate )  && atkOK  ){
					// Fires when ignoreObsB is set or when the root's ShowForest returns null.
					if(ignoreObsB || (ignoreObsB==false && RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(ROOT.GetComponent(UnitScript), "ShowForest", new object[0], typeof(MonoBehaviour)), null))){

						nextFire = Time.time;
if(anime)	StartCoroutine(Fire1Anime()	);
						if(squad)FireGo(1);
						Fire(	);

					}
				}




				// Weapon 2 also needs Dis below RNG, compared through a runtime operator call on
				// the boxed values.
				if(RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", Dis, RNG))  && Time.time>(  nextFire2+ fireRate2 )  && atkOK  ){
					if(ignoreObsB || (ignoreObsB==false && RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(ROOT.GetComponent(UnitScript), "ShowForest", new object[0], typeof(MonoBehaviour)), null))){
						nextFire2 = Time.time;
if(anime)	StartCoroutine(Fire2Anime()	);
						if(squad)FireGo(1);
						Fire2(	);

					}
				}
			}



			// Redraws the beam each frame while BeamFireStart runs; a destroyed beam target ends
			// the drawing, but the coroutine still hides the line later.
			if(beamFiring){
				if(beamTGT!=null){
					BeamFireEffect(beamTGT);

				}
				else{
					beamFiring = false;
				}
			}


		}



		else{






			// Eases back toward the rotation saved in Start, with t of 2% of turretRotateSpd per
			// frame, e.g. 0.01 at 0.5.
			if(transform.parent!=null){
				transform.localRotation = Quaternion.Slerp(transform.localRotation, (Quaternion) initialRotation, turretRotateSpd*0.02f);

			}
		}


	}




	/// <summary>
	/// Arms the turret. The delay scales both fire intervals, e.g. BasicfireRate 2 and delay 1.5
	/// give 3 seconds.
	/// </summary>
	public virtual  void AtkTarget ( object tgt , object delay , object dis )
	{
		fireRate = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", BasicfireRate, delay));
		fireRate2 = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", BasicfireRate2, delay));
		Dis =  dis;
		atkOK=true;
		TGT =  tgt;
	}

	/// <summary>
	/// Sets a target to track while keeping firing disabled.
	/// </summary>
	public virtual  void AimTarget ( object tgt )
	{
		atkOK=false;
		TGT =  tgt;
	}

	public virtual  void Fire (  )
	{
		if(!RuntimeServices.EqualityOperator(TGT, null)){
			// Without an audioBox the turret's own AudioSource plays fireSnd1; otherwise the box's
			// playSE component plays.
			if(audioBox==null){
				audio.clip = fireSnd1;
				audio.Play();
			}
			else{
				UnityRuntimeServices.Invoke(audioBox.GetComponent("playSE"), "PlaySE", new object[0], typeof(MonoBehaviour));

			}




			GameObject onCont  = (GameObject) Instantiate( fireEffect1 , (Vector3)UnityRuntimeServices.GetProperty(gunPoint, "position") , transform.rotation );
			if(verticalFire)onCont.transform.Rotate(-90, 0, 0);
			// solidFireEffect parents the effect so it moves with the turret.
			if(solidFireEffect)onCont.transform.parent = gameObject.transform;

			if(projectile1!=null) {
				if( beam1== false){


				GameObject shot  = (GameObject) Instantiate( projectile1 , (Vector3)UnityRuntimeServices.GetProperty(gunPoint, "position") , transform.rotation );

				if(verticalFire)shot.transform.Rotate(-90, 0, 0);

				// The shell receives the target, the owner, the obstacle flag, the owner's tag and
				// the distance.
				UnityRuntimeServices.Invoke(shot.GetComponent("shell"), "Target", new object[]{TGT, ROOT.gameObject, ignoreObsB, ROOT.tag, Dis}, typeof(MonoBehaviour));
				}
				else{
					// With beam1 set, projectile1 only enables the beam path, and no projectile is
					// instantiated.
					StartCoroutine(BeamFireStart (	)	);

				}
			}

			// With burst 3 the counter goes 0→1→2→3 across repeats spaced burstRate apart, so 4
			// shots fire before it resets and DecreaseCtrl runs once; burst 0 fires a single shot.
			if(burst==0 || (burst>0 && (crrntBurstCount >=  burst )) ){
				crrntBurstCount = 0;

FireDecreaseCtrl(	);

			}
			else{
				crrntBurstCount++;

				StartCoroutine(FireAgain (	)	);
			}


		}
	}

	public virtual  IEnumerator FireAgain (  )
	{
		yield return new WaitForSeconds ( burstRate );
		Fire(	);

	}

	/// <summary>
	/// Weapon 2 counterpart of Fire, without audioBox, beam or rotation options; its bursts count
	/// the same way but never call DecreaseCtrl.
	/// </summary>
	public virtual  void Fire2 (  )
	{
		if(!RuntimeServices.EqualityOperator(TGT, null)){

			audio.clip = fireSnd2;
			audio.Play();
			GameObject onCont  = (GameObject) Instantiate( fireEffect2 , (Vector3)UnityRuntimeServices.GetProperty(gunPoint, "position") , transform.rotation );


			GameObject shot  = (GameObject) Instantiate( projectile2 , (Vector3)UnityRuntimeServices.GetProperty(gunPoint, "position") , transform.rotation );


			UnityRuntimeServices.Invoke(shot.GetComponent("shell"), "Target", new object[]{TGT, ROOT.gameObject, ignoreObsB, ROOT.tag, Dis}, typeof(MonoBehaviour));
			if(burst2==0 || (burst2>0 && (crrntBurstCount2 >=  burst2 )) ){
				crrntBurstCount2 = 0;
			}
			else{
				crrntBurstCount2++;

				StartCoroutine(FireAgain2	(	)	);
			}



		}
	}

	public virtual  IEnumerator FireAgain2 (  )
	{
		yield return new WaitForSeconds ( burstRate2 );
		Fire2(	);

	}

	/// <summary>
	/// Clearing the target returns the turret to its initial rotation; pending burst coroutines
	/// still call Fire, which then does nothing.
	/// </summary>
	public virtual  void StopFire (  )
	{
		TGT=null;
	}

	public virtual  void FireDecreaseCtrl (  )
	{
		UnityRuntimeServices.Invoke(ROOT.GetComponent(UnitScript), "DecreaseCtrl", new object[0], typeof(MonoBehaviour));

	}

	/// <summary>
	/// Seconds until weapon 1 is ready; zero or negative means it can fire.
	/// </summary>
	public virtual  float NextFireTime (  )
	{
		return nextFire + fireRate - Time.time;
	}

	/// <summary>
	/// Plays the start clip, then queues the firing clip and holds it for fire1sec. It plays the
	/// end clip unless that is the same as the firing clip, and queues idle after the others
	/// finish.
	/// </summary>
	public virtual  IEnumerator Fire1Anime (  )
	{

		if(fire1start!=null)animation.Play("fire1start");
		if(fire1firing!=null){
			animation.PlayQueued("fire1firing",QueueMode.PlayNow);
			yield return new WaitForSeconds ( fire1sec );
		}
		if(fire1end!=null && fire1firing!=fire1end)animation.Play("fire1end");
		animation.PlayQueued("idle", QueueMode.CompleteOthers) ;
	}

	public virtual  IEnumerator Fire2Anime (  )
	{

		if(fire2start!=null) animation.Play("fire2start");
		if(fire2firing!=null){

			animation.PlayQueued("fire2firing", QueueMode.PlayNow);
			yield return new WaitForSeconds ( fire2sec );
		}
		if(fire2end!=null && fire2firing!=fire2end)animation.Play("fire2end");
		animation.PlayQueued("idle", QueueMode.CompleteOthers) ;
	}

	/// <summary>
	/// Passes the target and the weapon index to the root script.
	/// </summary>
	public virtual  void FireGo ( object i )
	{
UnityRuntimeServices.Invoke(ROOT.GetComponent(UnitScript), "TurretonFire", new object[]{TGT, i}, typeof(MonoBehaviour));

	}

	/// <summary>
	/// Variant of Fire that always animates, orients the muzzle effect by gunPoint, has no beam and
	/// no DecreaseCtrl call, and repeats through FireAgainH.
	/// </summary>
	public virtual  void FireHowtizer (  )
	{
		StartCoroutine(Fire1Anime (	)	);
		audio.clip = fireSnd1;
		audio.Play();
		if(fireEffect1!=null) {

			GameObject onCont  = (GameObject) Instantiate( fireEffect1 , (Vector3)UnityRuntimeServices.GetProperty(gunPoint, "position") , (Quaternion)UnityRuntimeServices.GetProperty(gunPoint, "rotation") );

		}

		if(projectile1!=null)	{
			GameObject shot  = (GameObject) Instantiate( projectile1 , (Vector3)UnityRuntimeServices.GetProperty(gunPoint, "position") , transform.rotation );


				UnityRuntimeServices.Invoke(shot.GetComponent("shell"), "Target", new object[]{TGT, ROOT.gameObject, ignoreObsB, ROOT.tag, Dis}, typeof(MonoBehaviour));

		}

		if(burst==0 || (burst>0 && (crrntBurstCount >=  burst )) ){

			crrntBurstCount = 0;

		}
		else{
			crrntBurstCount++;

			StartCoroutine(FireAgainH (	)	);
		}
	}

	public virtual  IEnumerator FireAgainH (  )
	{
		yield return new WaitForSeconds ( burstRate );
		FireHowtizer(	);

	}

	/// <summary>
	/// A beam shot lasting beamSec: the line shows at once, damage lands once at the midpoint, and
	/// the line hides at the end.
	/// </summary>
	public virtual  IEnumerator BeamFireStart (  )
	{
		beamTGT = (GameObject) TGT;
		beamFiring = true;
		lineRenderer.renderer.enabled = true;
		yield return new WaitForSeconds (beamSec/2  );

		BeamAttack(	);

		yield return new WaitForSeconds (beamSec/2  );


		beamFiring = false;
		lineRenderer.renderer.enabled = false;


	}

	public virtual  void BeamFireEffect ( object tgt )
	{
		lineRenderer.SetVertexCount(2);
		lineRenderer.SetPosition(0, transform.InverseTransformPoint((Vector3)UnityRuntimeServices.GetProperty(gunPoint, "position")));

		// The far end points toward a spot 2 units above the target but always sits beamRng units
		// out in local space, whatever the target's distance.
		lineRenderer.SetPosition(1, transform.InverseTransformPoint((Vector3)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(tgt, "transform"), "position")+Vector3.up*2).normalized*beamRng);

	}

	public virtual  void BeamAttack (  )
	{
		if(beamTGT!=null){


		RaycastHit[] hit   =  null;

			// Casts from the gun point toward the same raised spot, up to beamRng, against layer 8
			// only, and collects every hit, not just the first.
			hit = Physics.RaycastAll((Vector3)UnityRuntimeServices.GetProperty(gunPoint, "position"),(beamTGT.transform.position+Vector3.up*2 - (Vector3)UnityRuntimeServices.GetProperty(gunPoint, "position")).normalized,beamRng,1<<8) ;

			for( int i   =  0 ; i < hit.Length ; i ++  )
			{
				if(hit[i].collider.gameObject.GetComponent(UnitScript)!=null){
					
					// Each hit carrying movementManager takes beamDmg plus a random integer in
					// [-randomDmg, randomDmg), e.g. 100 and 30 give 70 to 129.
					UnityRuntimeServices.Invoke(hit[i].collider.gameObject.GetComponent(UnitScript), "Damage", new object[]{beamDmgType, beamDmg + UnityEngine.Random.Range(- randomDmg, randomDmg ), beamPanic, transform.position, ROOT.gameObject}, typeof(MonoBehaviour));
				}
			}



		}
	}
}
