/*
 * Unparents its object at start so that it moves freely in world space.
 */
using System;
using UnityEngine;

[Serializable]
public class detachParent : MonoBehaviour
{
	public virtual void Start()
	{
		this.transform.parent=null;
	}

	public virtual void Main()
	{
	}
}
