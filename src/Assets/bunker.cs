/*
 * Gives each collider named shell that enters this trigger a chance of killRate, set to 0.75 in
 * the constructor, of being sent BunkerKill.
 */
using UnityEngine;

public class bunker : MonoBehaviour 
{
	public float killRate;
	public bunker () 
	{
		this.killRate = 75/100.0f;
	}
	
	public virtual void Start() 
	{
	}
	
	public virtual void Update() 
	{
	}
	
	public virtual void OnTriggerEnter(Collider other) 
	{
		if ((other.name == "shell") && (!(UnityEngine.Random.value >= this.killRate))) 
		{
			other.gameObject.GetComponent("shell").SendMessage("BunkerKill");
		}
	}
}
