/*
 * Aims a camera either at a point one unit above a target or, in gun camera mode, along its
 * parent's heading.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class flyCamera : MonoBehaviour
{
	private GameObject tgt;
	
	private Vector3 tgtPos;
	
	private bool gunCamera;

	public virtual void Start()
	{
	}

	public virtual void Update()
 	{
	// A Slerp factor of 1 copies the parent's rotation exactly on every frame.
	if(gunCamera) this.transform.rotation = Quaternion.Slerp (this.transform.rotation, this.transform.parent.rotation, 1);
	else if (tgt != null)
		{
		tgtPos = tgt.transform.position + Vector3.up;
		this.transform.LookAt(tgtPos);
	}
}
	

	public virtual void Target(object i)
	{
tgt = (GameObject) i;
	}

	public virtual void gunCameraMode(object i)
	{
		gunCamera=RuntimeServices.UnboxBoolean(i);

	}

	public virtual void Main()
	{
	}
}
