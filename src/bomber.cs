/*
 * Flies a bomber straight ahead toward a target given through BombTGT, and when it enters a
 * trigger tagged BLUE it drops a string of bombs and then destroys itself. Update steers it by
 * looking at the target's position raised or lowered to the bomber's own height, and steering
 * stops once bomDone is set. The object destroys itself thirty seconds after Start, or sooner
 * after bombing or after losing its target.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class bomber : MonoBehaviour
{
	public GameObject TGT;
	public float spd= 1.5f;
	private int altitude;
	
	public GameObject beacon;
	
	public GameObject bomb;
	public int bombRepeat = 5;
	
	public float bombInterval = 1;

	private object lastTime;

	private bool bomDone;

	public GameObject sndBox;

	public IEnumerator Start()
{
// The starting height is kept so that steering stays level at that altitude.
altitude = (int) this.transform.position.y;
beacon.transform.parent=null;
UnityRuntimeServices.Invoke(UnityEngine.GameObject.Find("PL/Camera").GetComponent("SymbolGenerator"), "GenerateOtherSymbol", new object[] {
			this.gameObject,
			3,
			0.7f,
			5}, typeof(MonoBehaviour));
yield return new WaitForSeconds(30);
UnityEngine.Object.Destroy(gameObject);
}
	
	public virtual void Main()
	{
	}

	public virtual void BombTGT(object tgt)
	{
		TGT = (GameObject) tgt;
	}

	public virtual void Update()
	{
//=============================move then attack===============================//
transform.Translate(0, 0, spd);
if (!bomDone)
	{
if (TGT != null)
			{
				object calculate=TGT.transform.position;
				RuntimeServices.SetProperty(calculate, "y", altitude);
UnityRuntimeServices.Invoke(this.transform, "LookAt", new object[] {
									calculate}, typeof(MonoBehaviour));
			}
			else
{
// SelfKill sets bomDone at once, so this branch starts the coroutine on one frame only.
StartCoroutine(SelfKill());
}
		}
	}


public IEnumerator OnTriggerEnter (Collider other){
if(other.tag=="BLUE"){
	sndBox.SetActive(true);
	Debug.Log ("hit beacon");
	UnityEngine.Object.Destroy(beacon);
	bomDone = true;
	// Removing the Rigidbody and BoxCollider keeps this trigger from firing a second time.
	UnityEngine.Object.Destroy(GetComponent("Rigidbody"));
	UnityEngine.Object.Destroy(GetComponent("BoxCollider"));
	GameObject Clone2 = (GameObject) UnityEngine.Object.Instantiate(this.bomb, this.transform.position+Vector3.down*10, this.transform.rotation);
	// With bombRepeat at 5, this first drop leaves 4, and bombLunch then drops at 4, 3, 2 and 1
	// and stops at 0. That makes five bombs in all, spaced bombInterval apart.
	bombRepeat--;
	StartCoroutine(bombAgain());
	yield return new WaitForSeconds(8);
	UnityEngine.Object.Destroy(gameObject);
	}
}
	
	
	
public IEnumerator bombAgain()
{
yield return new WaitForSeconds(bombInterval);
bombLunch();
}
	
	
	
public virtual void bombLunch()
{
GameObject Clone2 = (GameObject) UnityEngine.Object.Instantiate(this.bomb, this.transform.position+Vector3.down*10, this.transform.rotation);
bombRepeat--;
if (bombRepeat > 0)
{
	StartCoroutine(bombAgain());
}
}

public IEnumerator SelfKill()
	{
		bomDone=true;
		yield return new WaitForSeconds(10);
		Destroy(this.gameObject);
	}
}
