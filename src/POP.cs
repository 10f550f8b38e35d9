/*
 * Shows a popup banner made of a background and a text object. Start lays both out near the top of
 * the screen and hides them. POPtext and POPtext_Nolimit show them with a sound and a message, and
 * POPDelete hides them. While popActive is set, Update hides the banner once 8 seconds have passed
 * since lastTimeActive.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class POP : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject bkg;

	public UnityEngine.GameObject txt;

	public UnityEngine.AudioClip[] SE;

	private string naiyou;

	private object lastTimeActive;

	private bool popActive;

	private UnityEngine.Component RdetectorSC;

	public int bkgWidth;

	public POP()
	{
		SE = new UnityEngine.AudioClip[5];
		bkgWidth = 600;
	}

	public virtual void Start()
	{
		// The object is detached and moved to the viewport centre, so the pixel insets below are
		// measured from the middle of the screen; with bkgWidth 600 the background spans x -300 to
		// 300.
		transform.parent = null;
		transform.position = new UnityEngine.Vector3(0.5f, 0.5f, 5);
		bkg.guiTexture.pixelInset = new UnityEngine.Rect(-bkgWidth / 2, UnityEngine.Screen.height / 2 - 65, bkgWidth, 34);
		txt.guiText.pixelOffset = new UnityEngine.Vector2(0, UnityEngine.Screen.height / 2 - 37);
		txt.guiText.text = "This is test!";
		bkg.SetActive(false);
		txt.SetActive(false);
		if (UnityEngine.GameObject.Find("HQreactorDetecter") != null)
		{
			RdetectorSC = UnityEngine.GameObject.Find("HQreactorDetecter").GetComponent("reactorHQ");
		}
	}

	public virtual void Update()
	{
		if (popActive && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", lastTimeActive, 8), UnityEngine.Time.time)))
		{
			popActive = false;
			bkg.SetActive(false);
			txt.SetActive(false);
		}
	}

	public virtual void POPtext(object textA, object soundID)
	{
		popActive = true;
		bkg.SetActive(true);
		txt.SetActive(true);
		// soundID indexes the five-slot SE array; an empty slot only skips the sound, and the text
		// is still shown.
		audio.clip = SE[RuntimeServices.UnboxInt32(soundID)];
		if (audio.clip != null)
		{
			audio.Play();
		}
		// A message of "0" is replaced by text built around the count that RdetectorSC's
		// ReturnRnum returns, which needs the HQreactorDetecter object to have been found in
		// Start.
		if (RuntimeServices.EqualityOperator(textA, "0"))
		{
			textA = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "コンピュータを発見！（ ", UnityRuntimeServices.Invoke(RdetectorSC, "ReturnRnum", new object[0], typeof(UnityEngine.MonoBehaviour))), "個確保）");
		}
		txt.guiText.text = (string) (textA is string ? textA : RuntimeServices.Coerce(textA, typeof(string)));
		lastTimeActive = UnityEngine.Time.time;
	}

	public virtual void POPtext_Nolimit(object textA, object soundID)
	{
		// popActive is left unchanged, so this popup times out in Update only if an earlier
		// POPtext set the flag and nothing has cleared it since.
		bkg.SetActive(true);
		txt.SetActive(true);
		audio.clip = SE[RuntimeServices.UnboxInt32(soundID)];
		if (audio.clip != null)
		{
			audio.Play();
		}
		if (RuntimeServices.EqualityOperator(textA, "0"))
		{
			textA = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "コンピュータを発見！（ ", UnityRuntimeServices.Invoke(RdetectorSC, "ReturnRnum", new object[0], typeof(UnityEngine.MonoBehaviour))), "個確保）");
		}
		txt.guiText.text = (string) (textA is string ? textA : RuntimeServices.Coerce(textA, typeof(string)));
		lastTimeActive = UnityEngine.Time.time;
	}

	public virtual void POPDelete()
	{
		popActive = false;
		bkg.SetActive(false);
		txt.SetActive(false);
	}

	public virtual void Main()
	{
	}
}
