/*
 * Sends RED units that enter this trigger toward one of up to three named nodes, picked at random
 * by percentage weight. Start finds the nodes by name and packs each into a Vector4, with position
 * in xyz and weight in w. Narabikae then sorts the three by weight, highest first. OnTriggerEnter
 * relies on that filled, sorted list, and halts the unit in place when the A node was not found.
 */
using UnityEngine;

public class nord : MonoBehaviour 
{
	public string AnID;
	public int AnP;
	private GameObject An;
	public string BnID;
	public int BnP;
	private GameObject Bn;
	public string CnID;
	public int CnP;
	private GameObject Cn;
	public int NN;
	private UnityScript.Lang.Array Nords;
	private Vector3 AnPos;
	private Vector3 BnPos;
	private Vector3 CnPos;
	private string MMs;
	public bool posRandom;
	public bool randomness;
	public nord () 
	{
		this.NN = 3;
		this.Nords = new UnityScript.Lang.Array(NN);
		this.MMs = "movementManager";
	}
	
	public virtual System.Collections.IEnumerator Start() 
	{
		if (posRandom) 
		{
			// With posRandom set, node positions are read only after the next fixed update.
			yield return new WaitForFixedUpdate();
		}
		if (randomness) 
		{
			// Integer Range excludes 100, so AnP is 0 to 99 and BnP makes the pair sum to 100;
			// since the roll never exceeds 100, the third slot is never picked.
			AnP = UnityEngine.Random.Range(0, 100);
			BnP = (100 - AnP);
			CnP = 0;
			CnID = null;
		}
		An = GameObject.Find(AnID);
		Bn = GameObject.Find(BnID);
		Cn = GameObject.Find(CnID);
		Nords.Add(Vector4.zero);
		Nords.Add(Vector4.zero);
		Nords.Add(Vector4.zero);
		if ((An != null)) 
		{
			Nords[0] = new Vector4(An.transform.position.x, An.transform.position.y, An.transform.position.z, AnP);
		}
		else 
		{
			// A node that was not found gets weight 0, so the sort moves it below any node with
			// positive weight.
			Nords[0] = Vector4.zero;
		}
		if ((Bn != null)) 
		{
			Nords[1] = new Vector4(Bn.transform.position.x, Bn.transform.position.y, Bn.transform.position.z, BnP);
		}
		else 
		{
			Nords[1] = Vector4.zero;
		}
		if ((Cn != null)) 
		{
			Nords[2] = new Vector4(Cn.transform.position.x, Cn.transform.position.y, Cn.transform.position.z, CnP);
		}
		else 
		{
			Nords[2] = Vector4.zero;
		}
		Narabikae();
	}
	
	public virtual void Update() 
	{
	}
	
	public virtual void OnTriggerEnter(Collider other) 
	{
		Vector3 NearPoint;
		Vector3 snd;
		object going = null;
		if ((other.tag == "RED")) 
		{
			if ((An != null)) 
			{
				float percentage = 0;
				Vector4 AimNord;
				// Example with sorted weights 60, 40, 0: a roll up to 60 takes slot 0, a roll up
				// to 100 takes slot 1, and only a roll above the first two weights' sum reaches
				// slot 2.
				percentage = (100 * Random.value);
				if (( percentage <= ((Vector4)Nords[0]).w )) 
				{
					AimNord = ((Vector4)(Nords[0]));
				}
				else if (( percentage <= ( ((Vector4)Nords[1]).w + ((Vector4)Nords[0]).w ) )) 
				{
					AimNord = ((Vector4)(Nords[1]));
				}
				else 
				{
					AimNord = ((Vector4)(Nords[2]));
				}
				// A zero-weight pick, such as a node that was not found, falls back to slot 0,
				// which after sorting holds the highest weight.
				if (( AimNord.w == 0 )) 
				{
					AimNord = ((Vector4)(Nords[0]));
				}
				going = new Vector3(AimNord.x, AimNord.y, AimNord.z);
				snd = ((Vector3)(going));
				NearPoint = ((Vector3)(going));
				UnityScript.Lang.UnityRuntimeServices.Invoke(other.GetComponent(MMs), "SetPoint", new object[]{
					NearPoint, 
					snd, 
					false, 
					false
				}, typeof(MonoBehaviour));
				other.GetComponent(MMs).SendMessage("nextNord", NearPoint);
				other.GetComponent(MMs).SendMessage("StopChase");
				other.GetComponent(MMs).SendMessage("DeSelected");
			}
			else 
			{
				// Without an A node, the unit is stopped and held at its current position.
				other.GetComponent(MMs).SendMessage("ForcedHalt");
				other.GetComponent(MMs).SendMessage("HOLDON", true);
				other.GetComponent(MMs).SendMessage("HOLDONPOS", other.transform.position);
			}
		}
	}
	
	public virtual void Narabikae() 
	{
		Vector4 highest;
		Vector4 middle;
		Vector4 lowest;
		// Three-way descending sort by w; for weights 20, 50, 30 the first compare puts 50 over
		// 20, then 30 beats 20 but not 50, giving 50, 30, 20.
		if ((((Vector4)Nords[0]).w > ((Vector4)Nords[1]).w)) 
		{
			highest = ((Vector4)(Nords[0]));
			middle = ((Vector4)(Nords[1]));
		}
		else 
		{
			highest = ((Vector4)(Nords[1]));
			middle = ((Vector4)(Nords[0]));
		}
		if ((highest.w < ((Vector4)Nords[2]).w)) 
		{
			lowest = middle;
			middle = highest;
			highest = ((Vector4)(Nords[2]));
		}
		else if ((middle.w < ((Vector4)Nords[2]).w)) 
		{
			lowest = middle;
			middle = ((Vector4)(Nords[2]));
		}
		else 
		{
			lowest = ((Vector4)(Nords[2]));
		}
		Nords[0] = highest;
		Nords[1] = middle;
		Nords[2] = lowest;
	}
}
