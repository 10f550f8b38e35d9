/*
 * Detaches from its parent at Start, then spins about its local z axis by spd degrees each physics
 * step.
 */
using UnityEngine;

public class wind : MonoBehaviour 
{
	public float spd;
	public wind () 
	{
	}
	
	public virtual void Start() 
	{
		transform.parent = null;
	}
	
	public virtual void Update() 
	{
	}
	
	public virtual void FixedUpdate() 
	{
		transform.Rotate(0, 0, spd);
	}
}
