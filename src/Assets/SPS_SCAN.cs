/*
 * Trigger volume that passes each BLUE unit it touches to the CameraRay SpSList call, if that
 * unit's unitSymbol equals the type set through SerachType.
 */
using UnityEngine;

[System.Serializable]
public class SpSScaner : MonoBehaviour {
	private string UnitScript = "movementManager";

	private object CameraSC;	//ObjectにすればGetcomponentしなくていい
	
	private int type;
	public virtual void  Start (){
		// Unparenting keeps the scanner's world position from following its former parent.
		transform.parent = null;
		CameraSC = GameObject.Find("PL/Camera").GetComponent("CameraRay");

	}
	public virtual void  Update (){}
	public virtual void  OnTriggerEnter ( Collider other  ){
		if(other.tag == "BLUE" && ((movementManager)other.gameObject.GetComponent(UnitScript)).unitSymbol()==type) ((CameraRay)CameraSC).SpSList(other.gameObject);
	}
	public virtual void  SerachType ( object i  ){
		type = (int)i;
	}
	public virtual void  Main (){}
}
