/*
 * Respawns units for this object's team. The reSpawn coroutine waits the given delay, creates the
 * prefab stored at the given index beside this object, and gives it the team read at Start. After
 * one physics step it sends the new unit a SetPoint route.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Respawn : MonoBehaviour {
	public GameObject[] unit = new GameObject[10];
	private string MMs = "movementManager";
	private int teamID;
	public virtual void  Start (){
		teamID = ((movementManager)gameObject.GetComponent (MMs)).teamNum ();

	}
	public virtual void  Update (){
	}
	public virtual IEnumerator  reSpawn ( object unitSymbolType  ,   object respawnDelay  ){
		// unitSymbolType must be a boxed int index into unit. An empty slot only logs a message
		// and then ends the coroutine.
		if (unit[(int)unitSymbolType] == null) {
			Debug.Log("not registerd unit to respawn");
		}
		else {
		Debug.Log ("got respawn request");
		yield return new WaitForSeconds (System.Convert.ToSingle (respawnDelay));
		GameObject UnitA = (GameObject)Instantiate (unit[(int)unitSymbolType], transform.position + new Vector3(15, 0.5f, -15), transform.rotation);
		((movementManager)UnitA.GetComponent(MMs)).teamSetNum (teamID);
		// SetPoint is sent only after the next fixed-update step.
		yield return new WaitForFixedUpdate();
		((movementManager)UnitA.GetComponent(MMs)).SetPoint (transform.position + new Vector3(15, 0.5f, 0), transform.position + new Vector3(15, 0.5f, 10),false,false);
		}
	}
	public virtual void  Main (){}
}
