/*
 * Has the same report-and-remove role as trigerDie, but CODE is fixed at 101 and ChangeCode does
 * nothing. EVACUATE logs the manager name, sends 101 through SR, detaches, and destroys the object
 * after one yield.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class trigerDie101 : MonoBehaviour
{
	object CEM;
	int CODE = 101;
	string CEMname;

	public virtual void Start()
	{
		// The manager component name is kept in CEMname for the log in EVACUATE.
		CEMname = "customEventManager" + Convert.ToString(UnityRuntimeServices.Invoke(GameObject.Find("SepAI").GetComponent("SeptemberAI"), "CEMNUM", new object[]{}, typeof(MonoBehaviour)));
		CEM = GameObject.Find("SepAI").GetComponent(CEMname);
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator EVACUATE()
	{
		Debug.Log(CEMname);
		UnityRuntimeServices.Invoke(CEM, "SR", new object[]{CODE, null}, typeof(MonoBehaviour));
		transform.parent = null;
		yield return typeof(WaitForFixedUpdate);
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void ChangeCode(object i)
	{
	}

	public virtual void Main()
	{
	}
} // Class trigerDie101
