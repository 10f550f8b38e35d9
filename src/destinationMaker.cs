/*
 * Shows a marker's renderer at start, stores an active flag through Active, and logs when a
 * collider tagged Forest enters its trigger.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

[Serializable]
public class destinationMaker : MonoBehaviour
{
	private Vector3 pos= Vector3.zero;
	
	private Vector3 pos2= Vector3.zero;
	
	private Vector3 pos3= Vector3.zero;
	
	private bool rotateRdy;
	
	private bool activeD;
	private int DesDisReach =1;
	
	private Vector3 parentPos;
	
	private BoxCollider col;

	public virtual void Start()
	{
		this.transform.renderer.enabled=true;

	}
	
	public virtual void Active(object i)
	{
		// The argument must be a boxed bool.
		activeD=RuntimeServices.UnboxBoolean(i);
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Forest") Debug.Log("forest");
	}

	public virtual void Main()
	{
	}
}
