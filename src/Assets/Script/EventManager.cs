/*
 * Stages timed camera cutscenes with an on-screen message. Request and Request2 both start the
 * TakeCamera coroutine. It shows the message through the CameraRay component on "PL/Camera",
 * points the flyCameraMove component at up to four targets in turn, then clears both. Request is
 * gated by autoCutScene and the NextShoot cooldown, while Request2 skips those checks and sets
 * CEMworking so Request starts no second sequence until it ends. OnlyMsg shows a message without
 * moving the camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class EventManager : MonoBehaviour
{
	public GameObject flyCamera;
	object flyCameraSC;
	object CameraRaySC;
	/// <summary>
	/// Time in seconds before which Request ignores calls; TakeCamera pushes it normalShootInterval
	/// seconds ahead.
	/// </summary>
	object NextShoot;
	string mssgC;
	public GameObject FLY;
	public bool autoCutScene = true;
	int normalShootInterval = 40;
	bool CEMworking;

	public virtual void Start()
	{
		CameraRaySC = GameObject.Find("PL").transform.Find("Camera").GetComponent("CameraRay");
		if (this.flyCamera != null)
			flyCameraSC = this.flyCamera.GetComponent("flyCameraMove");
		NextShoot = Time.time;
		mssgC = null;
	}

	public virtual void Update()
	{
	}

	public virtual void Request(object reqType, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		if (autoCutScene)
		{
			// Nothing happens until the cooldown set by the last TakeCamera has passed.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Time.time, NextShoot)))
			{
				// Type 4 passes only when Random.value exceeds 0.97, about a 3% chance per call;
				// every other type always passes.
				if ((!RuntimeServices.EqualityOperator(reqType, 4)) || ((RuntimeServices.EqualityOperator(reqType, 4)) && (!(UnityEngine.Random.value <= 0.97f))))
				{
					MSSGcontent(reqType);
					if (!CEMworking)
					{
						StartCoroutine_Auto(TakeCamera(tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie));
					}
				}
			}
		}
	}

	public virtual void MSSGcontent(object reqType)
	{
		// Rounding a value in 0.5–3.4 gives 1, 2 or 3, roughly one third each; for example 2.7
		// rounds to 3 and picks the third message of the type. Type 1 ignores it and has one fixed
		// message, and an unknown type leaves mssgC unchanged.
		object content = UnityEngine.Mathf.Round(UnityEngine.Random.Range(0.5f, 3.4f));
		if (RuntimeServices.EqualityOperator(reqType, 1))
			mssgC = "天空から死を！";
		else
			if (RuntimeServices.EqualityOperator(reqType, 2))
		{
			if (RuntimeServices.EqualityOperator(content, 1))
				mssgC = "撃ち負けるな！";
			else
				if (RuntimeServices.EqualityOperator(content, 2))
				mssgC = "弾をおしむな！";
			else
				if (RuntimeServices.EqualityOperator(content, 3))
				mssgC = "反撃！";
		}
		else
			if (RuntimeServices.EqualityOperator(reqType, 3))
		{
			if (RuntimeServices.EqualityOperator(content, 1))
				mssgC = "無念…";
			else
				if (RuntimeServices.EqualityOperator(content, 2))
				mssgC = "やられました！";
			else
				if (RuntimeServices.EqualityOperator(content, 3))
				mssgC = "申し訳ありません！";
		}
		else
			if (RuntimeServices.EqualityOperator(reqType, 4))
		{
			if (RuntimeServices.EqualityOperator(content, 1))
				mssgC = "これ以上支えきれません！";
			else
				if (RuntimeServices.EqualityOperator(content, 2))
				mssgC = "一時撤退！";
			else
				if (RuntimeServices.EqualityOperator(content, 3))
				mssgC = "もう駄目だ！";
		}
		else
			if (RuntimeServices.EqualityOperator(reqType, 5))
		{
			if (RuntimeServices.EqualityOperator(content, 1))
				mssgC = "撃ち方はじめ！";
			else
				if (RuntimeServices.EqualityOperator(content, 2))
				mssgC = "迎撃せよ！";
			else
				if (RuntimeServices.EqualityOperator(content, 3))
				mssgC = "照準よし！撃て！";
		}
	}

	/// <summary>
	/// Always starts a sequence with the caller's message, with no autoCutScene, cooldown or random
	/// check; CEMworking stays true until that sequence ends.
	/// </summary>
	public virtual void Request2(string msg, object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		Debug.Log("got");
		mssgC = msg;
		CEMworking = true;
		StartCoroutine_Auto(TakeCamera(tgt1, sec1, tgt2, sec2, tgt3, sec3, tgt4, sec4, tatie));
	}

	public virtual IEnumerator TakeCamera(object tgt1, object sec1, object tgt2, object sec2, object tgt3, object sec3, object tgt4, object sec4, object tatie)
	{
		// The cooldown starts at once, so Request calls are ignored for 40 seconds from the start
		// of this sequence.
		NextShoot = Time.time + normalShootInterval;
		if (this.flyCamera != null)
		{
			this.flyCamera.SetActive(true);
		}
		else
		{
			// With no camera yet, one is spawned half a unit above this object and kept in
			// flyCamera so later sequences reuse it; the yield gives the new object a frame before
			// it is driven.
			GameObject spawnedCamera = (GameObject)UnityEngine.Object.Instantiate(FLY, transform.position + (Vector3.up * 0.5f), transform.rotation);
			this.flyCamera = spawnedCamera;
			flyCameraSC = spawnedCamera.GetComponent("flyCameraMove");
			yield return null;
		}
		
		// false as the second argument marks a camera sequence, while OnlyMsg passes true.
		UnityRuntimeServices.Invoke(CameraRaySC, "EVENTTIME", new object[]{mssgC, false, tatie}, typeof(MonoBehaviour));
		// Each of the four steps is skipped when its target is null; a present target holds the
		// camera for its seconds, which must be a boxed float.
		if (!RuntimeServices.EqualityOperator(tgt1, null))
		{
			UnityRuntimeServices.Invoke(flyCameraSC, "Target", new object[]{tgt1}, typeof(MonoBehaviour));
			yield return new WaitForSeconds(RuntimeServices.UnboxSingle(sec1));
		}
		
		if (!RuntimeServices.EqualityOperator(tgt2, null))
		{
			UnityRuntimeServices.Invoke(flyCameraSC, "Target", new object[]{tgt2}, typeof(MonoBehaviour));
			yield return new WaitForSeconds(RuntimeServices.UnboxSingle(sec2));
		}
		
		if (!RuntimeServices.EqualityOperator(tgt3, null))
		{
			UnityRuntimeServices.Invoke(flyCameraSC, "Target", new object[]{tgt3}, typeof(MonoBehaviour));
			yield return new WaitForSeconds(RuntimeServices.UnboxSingle(sec3));
		}
		
		if (!RuntimeServices.EqualityOperator(tgt4, null))
		{
			UnityRuntimeServices.Invoke(flyCameraSC, "Target", new object[]{tgt4}, typeof(MonoBehaviour));
			yield return new WaitForSeconds(RuntimeServices.UnboxSingle(sec4));
		}

		// Clearing the message and the target ends the sequence, but the camera object stays
		// active.
		CEMworking = false;
		UnityRuntimeServices.Invoke(CameraRaySC, "EVENTTIME", new object[]{null, false, 0}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(flyCameraSC, "Target", new object[]{null}, typeof(MonoBehaviour));
	}

	public virtual IEnumerator OnlyMsg(object msg, object sec, object tati)
	{
		// With sec null the message stays until another EVENTTIME call clears it.
		UnityRuntimeServices.Invoke(CameraRaySC, "EVENTTIME", new object[]{msg, true, tati}, typeof(MonoBehaviour));
		if (!RuntimeServices.EqualityOperator(sec, null))
		{
			yield return new WaitForSeconds(RuntimeServices.UnboxSingle(sec));
			UnityRuntimeServices.Invoke(CameraRaySC, "EVENTTIME", new object[]{null, false, 0}, typeof(MonoBehaviour));
		}
	}

	public virtual void changeCut(object i)
	{
		// i must be a boxed bool; false stops Request from starting any sequence.
		autoCutScene = RuntimeServices.UnboxBoolean(i);
	}

	public virtual void Main()
	{
	}
} // Class EventManager
