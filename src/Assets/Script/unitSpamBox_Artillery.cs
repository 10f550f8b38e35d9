/*
 * Each SpamA run spawns one unit from unitArt tagged "BLUE" above this object. After a one-second
 * wait it hands the unit to the CameraRay component on "PL/Camera": through AddArt when artNum is
 * 1, otherwise through AddArtB.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class unitSpamBox_Artillery : MonoBehaviour
{
	string MMs = "movementManager";
	public GameObject unitArt = default(GameObject);
	int spamedNum = default(int);
	object Utag;
	int U1 = -1;
	int U2 = default(int);
	int MaxNum = default(int);
	float spamRatio = default(float);
	int code = -1;
	float MAD = -1;
	float spamRate = 5;
	object lastSpam;
	object CameraRaySC;
	object SymbolSC;
	public int artNum = 1;

	public virtual void Start()
	{
		var Cam = GameObject.Find("PL").transform.Find("Camera");
		CameraRaySC = Cam.GetComponent("CameraRay");
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator SpamA()
	{
		var UnitA = (GameObject)(UnityEngine.Object.Instantiate(unitArt, transform.position + (Vector3.up * 0.5f), transform.rotation));
		UnitA.tag = "BLUE";
		Debug.Log(name);
		// Start must have run first so that CameraRaySC is set.
		yield return new WaitForSeconds(1);
		if (artNum == 1)
			UnityRuntimeServices.Invoke(CameraRaySC, "AddArt", new object[]{UnitA}, typeof(MonoBehaviour));
		else
			UnityRuntimeServices.Invoke(CameraRaySC, "AddArtB", new object[]{UnitA}, typeof(MonoBehaviour));
	}

	public virtual void Main()
	{
	}
} // Class unitSpamBox_Artillery
