/*
 * Runs the mission HUD and its timed events. Start finds the event manager and the camera script,
 * builds the HUD through Generate, and starts the AB and bomber timers. Update then ticks the
 * clock once per second through DisTime. AddTokuten keeps the score and the countdown to the next
 * support request, ENDnotice freezes both, and tokutenEnd reports the result. ABTGT collects up to
 * ten targets that ABLunch draws from at random, and each launch schedules the next one through
 * ABagain; BomberAgain and BomberRun keep a similar timer going through the camera script.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class notice : MonoBehaviour
{
	public GameObject tText;

	public GameObject tText2;

	public GameObject tText3;

	public GameObject tBkg;

	public GameObject tBkg2;

	public GameObject leftBK;

	private GameObject SPrestCount;

	public int startTsec;

	public bool timeStart;

	public bool timeLimit;

	private int crrntTimesec;

	public int crrntTokuten;

	private object lastTime;

	private GameObject pointText;

	public GameObject[] medal;

	public GameObject noticebox;

	private GameObject box;

	private object CEM;

	/// <summary>
	/// These are the three medal thresholds shown in Generate and returned by tokutenEnd; in a
	/// timed game they count seconds.
	/// </summary>
	public int[] tokutenmeyasu;

	public bool timeGame;

	public int nextSPpoint;

	public float addSPpointX;

	public GameObject AB;

	public Vector3 abPos;

	public int abInterval;

	public int abRandam;

	public int abTeam;

	private int abNum;

	/// <summary>
	/// Holds at most ten targets, filled from the start, and abNum counts the filled slots.
	/// </summary>
	private Vector3[] abTGT;

	private Component CameraSC;

	private bool missionEnd;

	public GameObject BO;

	public int boInterval;

	public int boRandam;

	public notice()
	{
		medal = new GameObject[3];
		tokutenmeyasu = new int[3];
		nextSPpoint = 100;
		addSPpointX = 1.33f;
		abInterval = 90;
		abRandam = 10;
		abTeam = 6;
		abTGT = new Vector3[10];
		boInterval = 90;
		boRandam = 10;
	}

	public virtual void Start()
	{
		lastTime = Time.time;
		crrntTimesec = startTsec;
		// The component name is "customEventManager" followed by whatever CEMNUM on the SepAI
		// object returns, so that value decides which manager receives timeOut.
		object managerName = RuntimeServices.InvokeBinaryOperator("op_Addition", "customEventManager", UnityRuntimeServices.Invoke(GameObject.Find("SepAI").GetComponent("SeptemberAI"), "CEMNUM", new object[0], typeof(MonoBehaviour)));
		CEM = UnityRuntimeServices.Invoke(GameObject.Find("SepAI"), "GetComponent", new object[1]
		{
			managerName
		}, typeof(MonoBehaviour));
		CameraSC = GameObject.Find("PL").transform.Find("Camera").GetComponent("CameraRay");
		Generate();
		// An interval of 999 turns the timer off, and so does a missing prefab.
		if (this.AB != null && abInterval != 999)
		{
			StartCoroutine_Auto(ABagain());
		}
		if (BO != null && boInterval != 999)
		{
			StartCoroutine_Auto(BomberAgain());
		}
	}

	public virtual void Update()
	{
		// At most one tick runs per second of game time; between ticks the method returns at once.
		if (!(timeStart && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", lastTime, 1), Time.time))))
		{
			return;
		}
		// The value shown is the one from before this tick's change, so the display trails the
		// counter by one step.
		DisTime(crrntTimesec);
		if (timeLimit)
		{
			crrntTimesec--;
		}
		else
		{
			crrntTimesec++;
		}
		// Once the count goes below zero, timeOut is sent on every later tick until timeStart is
		// cleared, for example by ENDnotice.
		if (crrntTimesec < 0)
		{
			UnityRuntimeServices.Invoke(CEM, "timeOut", new object[0], typeof(MonoBehaviour));
		}
		lastTime = Time.time;
	}

	public virtual void Generate()
	{
		// Every HUD piece is parented to box, so ENDnotice can hide all of them with one SetActive
		// call.
		box = (GameObject)UnityEngine.Object.Instantiate(noticebox, new Vector3(0.5f, 0.5f, 10), Quaternion.identity);
		GameObject image;
		(image = (GameObject)UnityEngine.Object.Instantiate(medal[0], new Vector3(0.5f, 0.5f, 10), Quaternion.identity)).guiTexture.pixelInset = new Rect(Screen.width / 2 - 20, Screen.height / 2 - 78, 16, 16);
		image.transform.parent = box.transform;
		GameObject label;
		(label = (GameObject)UnityEngine.Object.Instantiate(tText3, new Vector3(0.5f, 0.5f, 10), Quaternion.identity)).guiText.pixelOffset = new Vector2(Screen.width / 2 - 30, Screen.height / 2 - 60);
		// In a timed game a threshold prints as minutes and seconds with the seconds padded to two
		// digits: 95 gives 1:35 and 65 gives 1:05.
		if (!timeGame)
		{
			label.guiText.text = tokutenmeyasu[0].ToString();
		}
		else if (tokutenmeyasu[0] % 60 > 9)
		{
			label.guiText.text = Mathf.Floor(tokutenmeyasu[0] / 60).ToString() + ":" + (tokutenmeyasu[0] % 60);
		}
		else
		{
			label.guiText.text = Mathf.Floor(tokutenmeyasu[0] / 60).ToString() + ":0" + (tokutenmeyasu[0] % 60);
		}
		label.guiText.fontSize = 16;
		label.transform.parent = box.transform;
		(image = (GameObject)UnityEngine.Object.Instantiate(medal[1], new Vector3(0.5f, 0.5f, 10), Quaternion.identity)).guiTexture.pixelInset = new Rect(Screen.width / 2 - 20, Screen.height / 2 - 98, 16, 16);
		image.transform.parent = box.transform;
		(label = (GameObject)UnityEngine.Object.Instantiate(tText3, new Vector3(0.5f, 0.5f, 10), Quaternion.identity)).guiText.pixelOffset = new Vector2(Screen.width / 2 - 30, Screen.height / 2 - 80);
		if (!timeGame)
		{
			label.guiText.text = tokutenmeyasu[1].ToString();
		}
		else if (tokutenmeyasu[1] % 60 > 9)
		{
			label.guiText.text = Mathf.Floor(tokutenmeyasu[1] / 60).ToString() + ":" + (tokutenmeyasu[1] % 60);
		}
		else
		{
			label.guiText.text = Mathf.Floor(tokutenmeyasu[1] / 60).ToString() + ":0" + (tokutenmeyasu[1] % 60);
		}
		label.guiText.fontSize = 16;
		label.transform.parent = box.transform;
		(image = (GameObject)UnityEngine.Object.Instantiate(medal[2], new Vector3(0.5f, 0.5f, 10), Quaternion.identity)).guiTexture.pixelInset = new Rect(Screen.width / 2 - 20, Screen.height / 2 - 118, 16, 16);
		image.transform.parent = box.transform;
		(label = (GameObject)UnityEngine.Object.Instantiate(tText3, new Vector3(0.5f, 0.5f, 10), Quaternion.identity)).guiText.pixelOffset = new Vector2(Screen.width / 2 - 30, Screen.height / 2 - 100);
		if (!timeGame)
		{
			label.guiText.text = tokutenmeyasu[2].ToString();
		}
		else if (tokutenmeyasu[2] % 60 > 9)
		{
			label.guiText.text = Mathf.Floor(tokutenmeyasu[2] / 60).ToString() + ":" + (tokutenmeyasu[2] % 60);
		}
		else
		{
			label.guiText.text = Mathf.Floor(tokutenmeyasu[2] / 60).ToString() + ":0" + (tokutenmeyasu[2] % 60);
		}
		label.guiText.fontSize = 16;
		label.transform.parent = box.transform;
		GameObject timeText = (GameObject)UnityEngine.Object.Instantiate(tText, new Vector3(0.5f, 0.5f, 20), Quaternion.identity);
		timeText.guiText.pixelOffset = new Vector2(Screen.width / 2 - 60, Screen.height / 2);
		// tText now refers to the on-screen copy, so DisTime just below and every later tick write
		// to the visible label; SPrestCount is also cloned from this copy.
		tText = timeText;
		DisTime(crrntTimesec);
		timeText.transform.parent = box.transform;
		GameObject background = (GameObject)UnityEngine.Object.Instantiate(tBkg, new Vector3(0.5f, 0.5f, 10), Quaternion.identity);
		background.guiTexture.pixelInset = new Rect(Screen.width / 2 - 135, Screen.height / 2 - 47, 214, 50);
		background.transform.parent = box.transform;
		(image = (GameObject)UnityEngine.Object.Instantiate(tBkg2, new Vector3(0.5f, 0.5f, 0), Quaternion.identity)).guiTexture.pixelInset = new Rect(Screen.width / 2 - 93, Screen.height / 2 - 116, 93, 55);
		image.transform.parent = box.transform;
		(background = (GameObject)UnityEngine.Object.Instantiate(leftBK, new Vector3(0.5f, 0.5f, 10), Quaternion.identity)).guiTexture.pixelInset = new Rect(-Screen.width / 2 - 79, Screen.height / 2 - 47, 214, 50);
		background.transform.parent = box.transform;
		(SPrestCount = (GameObject)UnityEngine.Object.Instantiate(tText, new Vector3(0.5f, 0.5f, 15), Quaternion.identity)).guiText.pixelOffset = new Vector2(-Screen.width / 2 + 85, Screen.height / 2 - 19);
		SPrestCount.guiText.fontSize = 18;
		SPrestCount.guiText.alignment = TextAlignment.Left;
		// This shows the points still needed for the next support request, for example 100 at the
		// start with a score of 0.
		SPrestCount.guiText.text = (nextSPpoint - crrntTokuten).ToString();
		SPrestCount.transform.parent = box.transform;
		GameObject scoreText = (GameObject)UnityEngine.Object.Instantiate(tText2, new Vector3(0.5f, 0.5f, 20), Quaternion.identity);
		scoreText.guiText.pixelOffset = new Vector2(Screen.width / 2 - 60, Screen.height / 2 - 23);
		pointText = scoreText;
		pointText.guiText.text = crrntTokuten.ToString();
		pointText.guiText.fontSize = 21;
		pointText.guiText.color = new Color(1, 0.65f, 0);
		scoreText.transform.parent = box.transform;
	}

	public virtual void DisTime(object s)
	{
		// For s=125, 125 % 60 is 5, which is not above 9, so the second branch pads it and shows
		// 2:05; s=75 shows 1:15 through this branch.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.InvokeBinaryOperator("op_Modulus", s, 60), 9)))
		{
			tText.guiText.text = RuntimeServices.op_Addition(Mathf.Floor(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", s, 60))).ToString(), ":") + RuntimeServices.InvokeBinaryOperator("op_Modulus", s, 60).ToString();
		}
		else
		{
			tText.guiText.text = RuntimeServices.op_Addition(Mathf.Floor(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", s, 60))).ToString(), ":0") + RuntimeServices.InvokeBinaryOperator("op_Modulus", s, 60).ToString();
		}
	}

	public virtual void AddTokuten(object tt)
	{
		// After ENDnotice the score stays frozen and no further support requests fire.
		if (missionEnd)
		{
			return;
		}
		crrntTokuten = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", crrntTokuten, tt));
		pointText.guiText.text = crrntTokuten.ToString();
		// The remaining count is held at 0 rather than shown as a negative number.
		if (nextSPpoint - crrntTokuten < 0)
		{
			SPrestCount.guiText.text = "0";
		}
		else
		{
			SPrestCount.guiText.text = (nextSPpoint - crrntTokuten).ToString();
		}
		// The check runs once per call, so an award that passes two thresholds raises nextSPpoint
		// only once. The threshold grows by addSPpointX and is truncated: 100 becomes 133, then
		// 176 (133 × 1.33 = 176.89), and the camera script receives the new, larger value.
		if (nextSPpoint <= crrntTokuten)
		{
			nextSPpoint = (int)(nextSPpoint * addSPpointX);
			UnityRuntimeServices.Invoke(CameraSC, "AddSPfromNotice", new object[1]
			{
				nextSPpoint
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(GameObject.Find("POP").GetComponent("POP"), "POPtext", new object[2]
			{
				"支援要請が可能 ",
				3
			}, typeof(MonoBehaviour));
		}
	}

	public virtual void ENDnotice()
	{
		timeStart = false;
		missionEnd = true;
		if (box != null)
		{
			box.SetActive(false);
		}
		UnityRuntimeServices.Invoke(CameraSC, "MissionEND", new object[0], typeof(MonoBehaviour));
	}

	public virtual Vector4 tokutenEnd()
	{
		// x holds the clock value in a timed game and the score otherwise; y, z and w hold the
		// three thresholds.
		if (timeGame)
		{
			return new Vector4(crrntTimesec, tokutenmeyasu[0], tokutenmeyasu[1], tokutenmeyasu[2]);
		}
		return new Vector4(crrntTokuten, tokutenmeyasu[0], tokutenmeyasu[1], tokutenmeyasu[2]);
	}

	public virtual void ABTGT(Vector3 tgtPos)
	{
		// Targets beyond the tenth are dropped.
		if (abNum < 10)
		{
			abTGT[abNum] = tgtPos;
			abNum++;
		}
	}

	public virtual void ABLunch()
	{
		if (abNum > 0 && !missionEnd)
		{
			// Range with ints excludes its upper bound, so the pick is always one of the filled
			// slots.
			int index = UnityEngine.Random.Range(0, abNum);
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(this.AB, abPos, transform.rotation);
			UnityRuntimeServices.Invoke(obj.GetComponent("AB"), "Team", new object[1]
			{
				abTeam
			}, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(obj.GetComponent("AB"), "Para", new object[1]
			{
				abTGT[index]
			}, typeof(MonoBehaviour));
			// A new wait is scheduled only after a launch; if no target has been recorded when a
			// wait ends, the loop stops.
			StartCoroutine_Auto(ABagain());
		}
	}

	public virtual void ABLunch2(object pos)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(this.AB, abPos, transform.rotation);
		UnityRuntimeServices.Invoke(obj.GetComponent("AB"), "Team", new object[1]
		{
			abTeam
		}, typeof(MonoBehaviour));
		// This launches at the given slot whatever abNum and missionEnd are, and it also starts
		// another ABagain wait.
		UnityRuntimeServices.Invoke(obj.GetComponent("AB"), "Para", new object[1]
		{
			abTGT[RuntimeServices.UnboxInt32(pos)]
		}, typeof(MonoBehaviour));
		StartCoroutine_Auto(ABagain());
	}

	public virtual IEnumerator ABagain()
	{
		// Integer Range excludes its maximum, so the defaults give a wait of 80 to 89 seconds.
		int t = abInterval + UnityEngine.Random.Range(-abRandam, abRandam);
		yield return new WaitForSeconds(t);
		ABLunch();
	}

	public virtual void BomberRun(object tgt)
	{
		if (!missionEnd)
		{
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(BO, abPos, transform.rotation);
			UnityRuntimeServices.Invoke(obj.GetComponent("bomber"), "BombTGT", new object[1]
			{
				tgt
			}, typeof(MonoBehaviour));
			// Each run starts the next wait; BomberAgain itself never calls BomberRun.
			StartCoroutine_Auto(BomberAgain());
		}
	}

	public virtual IEnumerator BomberAgain()
	{
		int t = boInterval + UnityEngine.Random.Range(-boRandam, boRandam);
		yield return new WaitForSeconds(t);
		// After the wait the camera script is asked for a bomber target; nothing here launches a
		// bomber directly.
		UnityRuntimeServices.Invoke(CameraSC, "BomberTGT", new object[0], typeof(MonoBehaviour));
	}

	public virtual void Main()
	{
	}
}
