/*
 * Tells a RED or BLUE unit entering this trigger which forest it is in by sending this GameObject
 * to Forest on its movementManager, and calls Forest with null when the unit leaves.
 */
using UnityEngine;

public class Forest : MonoBehaviour 
{
	private string UnitScript;
	public Forest () 
	{
		this.UnitScript = "movementManager";
	}
	
	public virtual void Start() 
	{
	}
	
	public virtual void Update() 
	{
	}
	
	public virtual void OnTriggerEnter(Collider other) 
	{
		if ((other.tag == "RED") || (other.tag == "BLUE")) 
		{
			other.GetComponent(UnitScript).SendMessage("Forest", gameObject);
		}
	}
	
	public virtual void OnTriggerExit(Collider other) 
	{
		if ((other.tag == "RED") || (other.tag == "BLUE")) 
		{
			((movementManager)other.GetComponent(UnitScript)).Forest(null);
		}
	}
}
