/*
 * Flies a fighter-bomber that waits frozen until Target supplies a target, then closes in,
 * releases bombs and flies off. Update moves it forward each frame and hands steering to Flight
 * while the target exists. Without a target, it turns toward escapePos and destroys itself five
 * seconds later. Flight uses the squared distance to choose whether to send a request, steer, or
 * start Fire, which repeats itself up to burst times before setting escape.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class fighterBomber : MonoBehaviour
{
	private GameObject TGT;
	public GameObject Bomb;
	public int burst=1;
	public float fireRate=1f;
	private int round;
	private object escapePos;
	
	private bool bomb;
	
	private bool audioOK;
	public AudioClip fireSnd1;
	public GameObject fireEffect1;
	
	private bool escape;
	
	private object gunPoint;
	
	private object ShootMe;
	
private bool freez=true;
	public virtual void Start()
	{
// The EventManager on the SepAI object and the gunPoint child are looked up once here for use by
// Flight and Fire.
ShootMe=GameObject.Find("SepAI").GetComponent("EventManager");
		
		gunPoint=this.transform.Find("gunPoint");
		
		UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("PL/Camera").GetComponent("SymbolGenerator"), "GenerateOtherSymbol", new object[] {
			this.gameObject,
			1,
			0.7f,
			5}, typeof(MonoBehaviour));
	}

	public virtual void Update()
	{
		if (!freez)
		{
			this.transform.Translate(Vector3.forward * 50 * Time.deltaTime);
			if (TGT != null)
			{
				Flight();
								
			}
			else
			{
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation((Vector3) escapePos), 0.01f);
			if(!escape){
					escape=true;
					StartCoroutine(Escape());}
				}
		}
	}

	public virtual void Target(object tgt)
	{
		TGT = (GameObject) tgt;
	// escapePos starts as the offset toward the target and serves as the heading once the bomber
	// retreats.
	escapePos=(TGT.transform.position-this.transform.position);
	RuntimeServices.SetProperty(escapePos, "y", 500);
		freez=false;
	}

	public virtual void Flight()
	{
		object mag = null;
		Vector3 tgtPos = TGT.transform.position;
		if (!escape)
		{
mag=(TGT.transform.position-this.transform.position).sqrMagnitude;

// mag is the squared distance. Above 30000 means farther than about 173 units, and between 40000
// and 50000 means roughly 200 to 224 units, where the request is sent on every frame.
if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", mag, 30000)) && !bomb)
{

		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", mag, 50000))&&RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", mag, 40000)))
{
UnityRuntimeServices.Invoke(ShootMe, "Request", new object[] {
				1,
				this.gameObject,
				2,
				TGT,
				2,
				null,
				0,
				null,
				0,
				5}, typeof(MonoBehaviour));
}

if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", mag, 1000)) && !bomb)
{
this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(TGT.transform.position- this.transform.position+Vector3.up*1), 0.05f);
}
}
else if (!bomb&& TGT!=null)
{
	bomb = true;
	StartCoroutine(Fire());
}
		}
		else
		{
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation((Vector3) escapePos), 0.01f);
		}
	}

	public IEnumerator Fire()
	{
		round++;
		this.audio.clip = this.fireSnd1;
		this.audio.Play();
		GameObject Clone2 = (GameObject) UnityEngine.Object.Instantiate(this.fireEffect1, (Vector3) UnityRuntimeServices.GetProperty(this.gunPoint, "position"), this.transform.rotation);
		GameObject Clone = (GameObject) UnityEngine.Object.Instantiate(this.Bomb, (Vector3) UnityRuntimeServices.GetProperty(this.gunPoint, "position"), this.transform.rotation);
		
		
		UnityRuntimeServices.Invoke(Clone.GetComponent("shell"), "Target", new object[] {
						TGT,
						this.gameObject,
						true,
						"BLUE",
						0}, typeof(MonoBehaviour));
// With burst at 1, the first round already equals burst, so the fighter escapes at once. With
// burst at 3, it drops three bombs fireRate seconds apart.
if (round < burst && TGT != null)
{
yield return new WaitForSeconds(fireRate);
repeatFire();
}
else
{
	escape=true;
yield return new WaitForSeconds(5);
UnityEngine.Object.Destroy(gameObject);
}
	}

	public virtual void repeatFire()
	{
		StartCoroutine(Fire());
				
	}

	public IEnumerator Escape()
	{
		yield return new WaitForSeconds(5);
UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
