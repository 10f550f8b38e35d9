/*
 * Waits killSec seconds after Start, then destroys the GameObject this component is on.
 */
using UnityEngine;

public class selfDestruction : MonoBehaviour 
{
	public int killSec;
	public selfDestruction () 
	{
	}
	
	public virtual System.Collections.IEnumerator Start() 
	{
		yield return new WaitForSeconds(killSec);
		Destroy(gameObject);
	}
	
	public virtual void Update() 
	{
	}
}
