/*
 * Halts units on contact: any collider tagged RED or BLUE that enters this trigger has ForcedHalt
 * called on its movementManager component, whose name is set in the constructor.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class fieldBlock : MonoBehaviour
{
	private string UnitScript;

	public fieldBlock()
	{
		UnitScript = "movementManager";
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "RED" || other.tag == "BLUE")
			UnityRuntimeServices.Invoke(other.GetComponent(UnitScript), "ForcedHalt", new object[] {}, typeof(MonoBehaviour));
	}

	public virtual void Main()
	{
	}
}
