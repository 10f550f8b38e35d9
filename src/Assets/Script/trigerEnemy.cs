/*
 * Watches its trigger volume for colliders tagged "RED". Once none has been seen for 10 seconds,
 * it reports CODE through SR to the numbered customEventManager on "SepAI" and destroys itself.
 * OnTriggerStay and LASTTIME both reset the timer.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class trigerEnemy : MonoBehaviour
{
	object CEM;
	public int CODE = default(int);
	bool sentS;
	bool enemyClear;
	object lastTime;

	public virtual void Start()
	{
		var cemName = "customEventManager" + Convert.ToString(UnityRuntimeServices.Invoke(GameObject.Find("SepAI").GetComponent("SeptemberAI"), "CEMNUM", new object[]{}, typeof(MonoBehaviour)));
		CEM = UnityRuntimeServices.Invoke(GameObject.Find("SepAI"), "GetComponent", new object[]{cemName}, typeof(MonoBehaviour));
		lastTime = Time.time;
	}

	public virtual void Update()
	{
		// For example, a last RED contact at 30 seconds fires once Time.time passes 40.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", lastTime, 10), Time.time)))
		{
			Debug.Log("no enemy");
			UnityRuntimeServices.Invoke(CEM, "SR", new object[]{CODE, null}, typeof(MonoBehaviour));
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag == "RED")
		{
			Debug.Log("enme y here");
			lastTime = Time.time;
		}
	}

	public virtual void LASTTIME()
	{
		lastTime = Time.time;
	}

	public virtual void Main()
	{
	}
} // Class trigerEnemy
