/*
 * Turret variant that only turns and animates. Start registers the optional clips and finds
 * gunPoint. Update faces the current target on the horizontal plane, or eases back to the parent's
 * rotation when there is none. StartFire sets the target and plays the weapon 1 or weapon 2
 * animation.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class Turrt_Squad : MonoBehaviour
{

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
	private object RNG;

	private object Dis ;

	private float fireRate ;
	private float fireRate2 ;
	private int crrntBurstCount  =  0;

	private int crrntBurstCount2  =  0;

	private object gunPoint ;

	private bool atkOK ;

	private float nextFire ;

	private float nextFire2 ;

	private bool squad ;

	public Turrt_Squad ()
	{
		fireRate = BasicfireRate;
		fireRate2 = BasicfireRate2;
	}

	public  virtual void Start ()
	{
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

	}

	public  virtual void Update ()
	{

		if(!RuntimeServices.EqualityOperator(TGT, null)){




		// Target position with y replaced by the turret's height, so LookAt turns the turret only
		// about the vertical axis.
		object lookPos = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(TGT, "transform"), "position");

		RuntimeServices.SetProperty(lookPos, "y", transform.position.y);


		UnityRuntimeServices.Invoke(transform, "LookAt", new object[]{lookPos}, typeof(MonoBehaviour));


		}
		else{



			// Slow return to the parent's rotation: t is turretRotateSpd*0.0002 per frame, which
			// is 0.0001 at the default 0.5.
			transform.rotation = Quaternion.Slerp(transform.rotation, transform.parent.rotation, turretRotateSpd*0.0002f);



		}


	}






	/// <summary>
	/// An s equal to 1 plays the weapon 1 animation, and any other value plays weapon 2's; both
	/// play only when anime is set.
	/// </summary>
	public virtual  void StartFire ( object tgt , object s )
	{
		TGT =  tgt;

		if(RuntimeServices.EqualityOperator(s, 1)){
			if(anime) StartCoroutine(Fire1Anime (	)	);

		}
		else{

			if(anime)StartCoroutine(Fire2Anime	(	)	);

		}
	}

	public virtual  void Fire (  )
	{
		if(!RuntimeServices.EqualityOperator(TGT, null)){





		}
	}

	public virtual  void Fire2 (  )
	{
		if(!RuntimeServices.EqualityOperator(TGT, null)){




		}
	}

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

	/// <summary>
	/// Same sequence as Fire1Anime, using the fire2 clips and fire2sec.
	/// </summary>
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
}
