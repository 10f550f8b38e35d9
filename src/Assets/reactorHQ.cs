/*
 * Collects reactors that BLUE units bring in and stacks them vertically. A BLUE unit that enters
 * with a child named reactor has HQreactor broadcast to it and its children. The reactor then
 * calls RegisterReactor, which records it in Rr, sets its height to posP and raises posP by 1.89.
 * KillR removes reactors from the top of the stack. Spam asks unitSpamBox for timed waves by kind.
 * LEVEL stores a difficulty value that ReturnLVL reads back.
 */
using UnityEngine;

public class reactorHQ : MonoBehaviour 
{
	private float posP;
	private int Rnum;
	/// <summary>
	/// Rr holds up to 20 reactors; Rnum is both the count and the next free slot.
	/// </summary>
	private GameObject[] Rr;
	private int LVL;
	public GameObject spamBox;
	public reactorHQ () 
	{
		this.Rr = new GameObject[20];
		this.LVL = 2;
	}
	
	public virtual void Start() 
	{
		// The stack starts at this object's own height.
		posP = transform.position.y;
	}
	
	public virtual void Update() 
	{
	}
	
	public virtual void OnTriggerEnter(Collider other) 
	{
		if ((other.tag == "BLUE")) 
		{
			Vector3 top = (transform.position + (Vector3.back * 8) + (Vector3.right * 8));
			if ((other.transform.Find("reactor") != null)) 
			{
				// The drop point is 8 units back and 8 right of this object, with posP added to
				// its y, though RegisterReactor then resets the reactor's height to posP.
				top += new Vector3(0, posP, 0);
				other.gameObject.BroadcastMessage("HQreactor", top, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void RegisterReactor(GameObject RR) 
	{
		Rr[Rnum] = RR;
		Rr[Rnum].transform.position = new Vector3(Rr[Rnum].transform.position.x, posP, Rr[Rnum].transform.position.z);
		// Example with the HQ at height 0: reactors sit at 0, 1.89, 3.78 and so on.
		posP += 1.89f;
		Debug.Log((("registerd" + Rnum) + ":" + Rr[Rnum].name));
		Rnum++;
	}
	
	public virtual int ReturnRnum() 
	{
		return Rnum;
	}
	
	public virtual void KillR(object N) 
	{
		Debug.Log(((N + ":") + Rnum));
		// i keeps the starting count because Rnum shrinks inside the loop. The loop destroys the N
		// highest slots: with Rnum 5 and N 2 it removes slots 4 and 3, leaving Rnum 3 and posP
		// lowered by 3.78.
		int i = Rnum;
		int j = (Rnum - 1);
		while ((j > ((i - Boo.Lang.Runtime.RuntimeServices.UnboxInt32(N)) - 1))) 
		{
			Debug.Log(j);
			Debug.Log(Rr[j].name);
			Destroy(Rr[j]);
			Rnum--;
			posP -= 1.89f;
			--j;
		}
	}
	
	/// <summary>
	/// Kind 1 sends two 6,6 waves and then a 7,7 wave, three seconds apart. Kind 2 sends two 2,2
	/// waves and then a 7,7 wave. Kind 3 sends one 5,5 wave, and any other kind sends nothing. None
	/// of it runs unless started as a coroutine.
	/// </summary>
	public virtual System.Collections.IEnumerator Spam(object i) 
	{
		{
			object kind = i;
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(kind, 1)) 
			{
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox.GetComponent("unitSpamBox"), "Spam", new object[]{
					6, 
					6, 
					1, 
					1, 
					1, 
					"BLUE", 
					-1, 
					-1, 
					-1
				}, typeof(MonoBehaviour));
				yield return new WaitForSeconds(3);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox.GetComponent("unitSpamBox"), "Spam", new object[]{
					6, 
					6, 
					1, 
					1, 
					1, 
					"BLUE", 
					-1, 
					-1, 
					-1
				}, typeof(MonoBehaviour));
				yield return new WaitForSeconds(3);
				UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox.GetComponent("unitSpamBox"), "Spam", new object[]{
					7, 
					7, 
					1, 
					1, 
					1, 
					"BLUE", 
					-1, 
					-1, 
					-1
				}, typeof(MonoBehaviour));
			}
			else 
			{
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(kind, 2)) 
				{
					UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox.GetComponent("unitSpamBox"), "Spam", new object[]{
						2, 
						2, 
						1, 
						1, 
						1, 
						"BLUE", 
						-1, 
						-1, 
						-1
					}, typeof(MonoBehaviour));
					yield return new WaitForSeconds(3);
					UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox.GetComponent("unitSpamBox"), "Spam", new object[]{
						2, 
						2, 
						1, 
						1, 
						1, 
						"BLUE", 
						-1, 
						-1, 
						-1
					}, typeof(MonoBehaviour));
					yield return new WaitForSeconds(3);
					UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox.GetComponent("unitSpamBox"), "Spam", new object[]{
						7, 
						7, 
						1, 
						1, 
						1, 
						"BLUE", 
						-1, 
						-1, 
						-1
					}, typeof(MonoBehaviour));
				}
				else 
				{
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(kind, 3)) 
					{
						UnityScript.Lang.UnityRuntimeServices.Invoke(spamBox.GetComponent("unitSpamBox"), "Spam", new object[]{
							5, 
							5, 
							1, 
							1, 
							1, 
							"BLUE", 
							-1, 
							-1, 
							-1
						}, typeof(MonoBehaviour));
					}
				}
			}
		}
	}
	
	public virtual void LEVEL(object diffLvl) 
	{
		LVL = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(diffLvl);
	}
	
	public virtual int ReturnLVL() 
	{
		return LVL;
	}
}
