/*
 * Spawns waves of units from the unit prefabs. Spam stores a wave's settings, then Update spawns
 * one unit every spamRate seconds through SPAM until MaxNum spawns, and RESET clears the settings
 * so spawning stops. Each unit is configured through its movementManager component and may get a
 * trigerDie child carrying a code; the first unit may be registered with the customEventManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class unitSpamBox : MonoBehaviour
{
	string MMs = "movementManager";
	object CEM;
	public GameObject[] unit = new GameObject[5];
	public Transform Destination = default(Transform);
	public GameObject TD = default(GameObject);
	public bool holdOn = default(bool);
	public int team = 6;
	public bool registerSpam = default(bool);
	int spamedNum = default(int);
	object Utag;
	/// <summary>
	/// -1 in U1 means no wave is set, and Update checks only this field.
	/// </summary>
	int U1 = -1;
	int U2 = default(int);
	int MaxNum = default(int);
	float spamRatio = default(float);
	int code = -1;
	float MAD = -1;
	/// <summary>
	/// -1 in code, MAD or Rcode means the matching setup step in SPAM is skipped.
	/// </summary>
	int Rcode = -1;
	float spamRate = 5;
	object lastSpam;

	public virtual void Start()
	{
		lastSpam = Time.time;
		if (GameObject.Find("SepAI") != null)
		{
			var cemName = "customEventManager" + Convert.ToString(UnityRuntimeServices.Invoke(GameObject.Find("SepAI").GetComponent("SeptemberAI"), "CEMNUM", new object[]{}, typeof(MonoBehaviour)));
			CEM = UnityRuntimeServices.Invoke(GameObject.Find("SepAI"), "GetComponent", new object[]{cemName}, typeof(MonoBehaviour));
		}
		RESET();
	}

	public virtual void Update()
	{
		if (U1 != -1)
		{
			// Spam doesn't reset lastSpam, so a new wave's first spawn comes at once if spamRate
			// seconds have passed since the last spawn or Start.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", lastSpam, spamRate), Time.time)))
			{
				// U2 is chosen with probability spamRatio, so 0.3 gives about 30% U2; with U2 at
				// -1 that tick spawns nothing but still counts.
				if (UnityEngine.Random.value >= spamRatio)
				{
					StartCoroutine_Auto(SPAM(U1));
				}
				else
				{
					if (U2 != -1)
						StartCoroutine_Auto(SPAM(U2));
				}

				spamedNum++;
				lastSpam = Time.time;
				// With Num 0, one unit still spawns before the reset.
				if (spamedNum >= MaxNum)
					RESET();
			}
		}
	}

	public virtual IEnumerator SPAM(object unitIndex)
	{
		GameObject UnitA = (GameObject)(UnityEngine.Object.Instantiate(unit[RuntimeServices.UnboxInt32(unitIndex)], transform.position + (Vector3.up * 0.5f), transform.rotation));
		UnitA.SetActive(true);
		// Utag must hold a string.
		UnitA.tag = (string)RuntimeServices.Coerce(Utag, typeof(string));
		UnityRuntimeServices.Invoke(UnitA.GetComponent(MMs), "teamSetNum", new object[]{team}, typeof(MonoBehaviour));
		if (holdOn)
		{
			UnityRuntimeServices.Invoke(UnitA.GetComponent(MMs), "HOLDON", new object[]{holdOn}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(UnitA.GetComponent(MMs), "HOLDONPOS", new object[]{Destination.position}, typeof(MonoBehaviour));
		}
		
		if (MAD != -1)
		{
			UnityRuntimeServices.Invoke(UnitA.GetComponent(MMs), "ChangemadProb", new object[]{MAD}, typeof(MonoBehaviour));
		}
		
		if (code != -1)
		{
			// TD is placed at the spawn point and parented to the unit; only a trigerDie component
			// receives the code.
			var td = (GameObject)(UnityEngine.Object.Instantiate(TD, transform.position, transform.rotation));
			if (td.GetComponent("trigerDie") != null)
			{
				UnityRuntimeServices.Invoke(td.GetComponent("trigerDie"), "ChangeCode", new object[]{code}, typeof(MonoBehaviour));
			}
			
			td.transform.parent = UnitA.transform;
		}
		
		if (Rcode != -1)
		{
			UnityRuntimeServices.Invoke(CEM, "Register", new object[]{Rcode, UnitA.gameObject}, typeof(MonoBehaviour));
			// Clearing Rcode limits registration to the first unit spawned in the wave.
			Rcode = -1;
		}	
		// Destination is sent a physics step after spawning and must be set, as holdOn also reads
		// it.
		yield return new WaitForFixedUpdate();
		UnityRuntimeServices.Invoke(UnitA.GetComponent(MMs), "SetPoint", new object[]{Destination.position, Destination.position, false, false}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(UnitA.GetComponent(MMs), "nextNord", new object[]{Destination.position}, typeof(MonoBehaviour));
	}

	/// <summary>
	/// The unit indices must be valid for unit (0–4 at the default size of 5); sec, ratio and
	/// madprob must be boxed floats, and Num, CODE and rcode boxed ints.
	/// </summary>
	public virtual void Spam(int spamUnit1, int spamUnit2, object ratio, object Num, object sec, object TAG, object CODE, object madprob, object rcode)
	{
		spamRate = RuntimeServices.UnboxSingle(sec);
		spamRatio = RuntimeServices.UnboxSingle(ratio);
		U1 = spamUnit1;
		U2 = spamUnit2;
		Utag = TAG;
		MaxNum = RuntimeServices.UnboxInt32(Num);
		code = RuntimeServices.UnboxInt32(CODE);
		MAD = RuntimeServices.UnboxSingle(madprob);
		Rcode = RuntimeServices.UnboxInt32(rcode);
	}

	public virtual void RESET()
	{
		spamedNum = 0;
		U1 = -1;
		U2 = -1;
		Utag = null;
		MaxNum = 0;
		code = -1;
		MAD = -1;
		Rcode = -1;
	}

	public virtual void Main()
	{
	}
} // Class unitSpamBox
