/*
 * Reports CODE through SR to the numbered customEventManager on "SepAI" when unit1 enters the
 * trigger, or, with detectBlue, any object tagged "BLUE". The entering object is passed along, and
 * the trigger then destroys itself.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class trigerEnter : MonoBehaviour
{
	object CEM;
	public int CODE = default(int);
	public GameObject unit1 = default(GameObject);
	public bool detectBlue = default(bool);

	public virtual void Start()
	{
		var cemName = "customEventManager" + Convert.ToString(UnityRuntimeServices.Invoke(GameObject.Find("SepAI").GetComponent("SeptemberAI"), "CEMNUM", new object[]{}, typeof(MonoBehaviour)));
		CEM = UnityRuntimeServices.Invoke(GameObject.Find("SepAI"), "GetComponent", new object[]{cemName}, typeof(MonoBehaviour));
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		var ob = other.gameObject;
		SetUnitCheck(unit1, ob, 1, 1);
		// The ob != unit1 test keeps a unit1 entry from being reported a second time in the same
		// call.
		if (detectBlue && ob != unit1)
		{
			if (other.tag == "BLUE")
			{
				UnityRuntimeServices.Invoke(CEM, "SR", new object[]{CODE, ob}, typeof(MonoBehaviour));
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}

	public virtual void SetUnitCheck(object setUnit, object ob, int codeNum1, int codeNum2)
	{
		// A null unit1 never matches, because ob is always a real object.
		if (RuntimeServices.EqualityOperator(ob, setUnit))
		{
			UnityRuntimeServices.Invoke(CEM, "SR", new object[]{CODE, ob}, typeof(MonoBehaviour));
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Main()
	{
	}
} // Class trigerEnter
