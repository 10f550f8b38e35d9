/*
 * A pickup that a BLUE unit carries to headquarters. Start asks the SymbolGenerator for a marker,
 * which arrives through RegisterSymbol. A qualifying unit that enters hides the marker and becomes
 * this object's parent. EVACUATE drops the reactor again. HQreactor places it at the given point,
 * registers it with reactorHQ and removes the marker; from then on Update sends addPoint to notice
 * about once a second.
 */
using UnityEngine;

public class reactor : MonoBehaviour 
{
	private bool igot;
	private bool hq;
	private string UnitScript;
	private object lastTime;
	public int addPoint;
	private GameObject sym;
	private Component noticeSC;
	public reactor () 
	{
		this.UnitScript = "movementManager";
		this.addPoint = 1;
	}
	
	public virtual void Start() 
	{
		UnityScript.Lang.UnityRuntimeServices.Invoke(GameObject.Find("PL/Camera").GetComponent("SymbolGenerator"), "GenerateOtherSymbol", new object[]{
			gameObject, 
			0, 
			0.7f, 
			3
		}, typeof(MonoBehaviour));
	}
	
	public virtual void Update() 
	{
		// Fires once more than one second has passed since the last award.
		if ((hq) && (Time.time > ((float)lastTime + 1))) 
		{
			noticeSC.SendMessage("AddTokuten", addPoint);
			lastTime = Time.time;
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) 
	{
		// Pickup needs this object to be neither carried nor at HQ, and the unit to be BLUE, to
		// return true from teamL and to have no child named reactor yet, so a unit carries at most
		// one. It uses sym, so RegisterSymbol must have run first.
		if ((!(hq)) && ((!(igot)) && ((other.tag == "BLUE") && (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.Invoke(other.gameObject.GetComponent(UnitScript), "teamL", new object[0], typeof(MonoBehaviour)))) && (other.transform.Find("reactor") == null)))) 
		{
			sym.SetActive(false);
			igot = true;
			Debug.Log("CV!");
			UnityScript.Lang.UnityRuntimeServices.Invoke(GameObject.Find("POP").GetComponent("POP"), "POPtext", new object[]{
				"0", 
				3
			}, typeof(MonoBehaviour));
			transform.parent = other.transform;
			// Units whose teamNum is 1 carry the reactor at a different offset.
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.Invoke(other.gameObject.GetComponent(UnitScript), "teamNum", new object[0], typeof(MonoBehaviour)), 1)) 
			{
				transform.localPosition = new Vector3(0, 2.7f, -2.72f);
			}
			else 
			{
				transform.localPosition = new Vector3(0, 2.2f, -3.6f);
			}
			transform.localRotation = Quaternion.Euler(90, 0, 0);
		}
	}
	
	public virtual void EVACUATE() 
	{
		sym.SetActive(true);
		transform.parent = null;
		transform.LookAt(Vector3.forward);
		igot = false;
	}
	
	public virtual void HQreactor(object pos) 
	{
		Debug.Log("hq");
		transform.parent = null;
		transform.localRotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 60), 0);
		transform.position = ((Vector3)(pos));
		// lastTime is set before hq is raised because Update unboxes it as a float only while hq
		// is true.
		lastTime = Time.time;
		noticeSC = GameObject.Find("SepAI").GetComponent("notice");
		GameObject.Find("HQreactorDetecter").GetComponent("reactorHQ").SendMessage("RegisterReactor", gameObject);
		hq = true;
		Destroy(sym);
	}
	
	public virtual void RegisterSymbol(object i) 
	{
		sym = ((GameObject)(i));
	}
}
