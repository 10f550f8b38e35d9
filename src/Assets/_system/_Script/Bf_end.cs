/*
 * Shows the end-of-battle result panel. END is started with a defeat flag: it sends the matching
 * description to the camera's CameraRay and reads the final score and three thresholds from the
 * SepAI object's notice component. It displays these values, picks the result tier and, after 0.1
 * s, calls ENDnotice. tudukeru, called from a child Bf_endBtn, sends "end" to the camera and
 * destroys the panel; it uses the CameraSC that END sets, so END must run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Bf_end : UnityEngine.MonoBehaviour
{
	public string[] victory = new string[4];
	public string title;
	public string setumei;
	public string titleDefeat;
	public string setumeiDefeat;
	public UnityEngine.GUIText bigTitle;
	public UnityEngine.GameObject[] mainCoin = new GameObject[2 + 1];
	public UnityEngine.GUIText tokuten;
	public UnityEngine.GUIText[] tokutenmeyasu = new GUIText[2 + 1];
	public UnityEngine.GUIText subTitle;
	public UnityEngine.GameObject conBtn;
	public UnityEngine.GameObject endBtn;
	public UnityEngine.GUITexture endPic;
	public UnityEngine.Texture2D defeatPic;
	public bool timeGame;
	public UnityEngine.GameObject toku;
	private UnityEngine.GameObject SepAI;
	private UnityEngine.Component CameraSC;
	/// <summary>
	/// x is the final score, and y, z and w are the thresholds for tiers 0, 1 and 2, tested in that
	/// order.
	/// </summary>
	private UnityEngine.Vector4 endTokuten;
	private bool defeat;
	public virtual void Start()
	{
	}
	
	public virtual IEnumerator END(object d)
	{
		defeat = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(d);
		CameraSC = UnityEngine.GameObject.Find("PL").transform.Find("Camera").GetComponent("CameraRay");
		if (!this.defeat)
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(this.CameraSC, "BFEND", new object[]
			{
				this.setumei
			}, typeof(UnityEngine.MonoBehaviour));
			this.subTitle.text = this.title;
		}
		else
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(this.CameraSC, "BFEND", new object[]
			{
				this.setumeiDefeat
			}, typeof(UnityEngine.MonoBehaviour));
			this.subTitle.text = this.titleDefeat;
		}
		// All coins are hidden first so that at most one shows after the tier is picked.
		for (int i = 0; i < mainCoin.Length; i++)
		{
			mainCoin[i].SetActive(false);
		}
		this.SepAI = UnityEngine.GameObject.Find("SepAI");
		this.endTokuten = (UnityEngine.Vector4)UnityScript.Lang.UnityRuntimeServices.Invoke(this.SepAI.GetComponent("notice"), "tokutenEnd", new object[0], typeof(UnityEngine.MonoBehaviour));
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.SepAI.GetComponent("EventManager"), "changeCut", new object[]
		{
			false
		}, typeof(UnityEngine.MonoBehaviour));
		this.tokuten.text = this.endTokuten.x.ToString();
		this.tokutenmeyasu[0].text = this.endTokuten.y.ToString();
		this.tokutenmeyasu[1].text = this.endTokuten.z.ToString();
		this.tokutenmeyasu[2].text = this.endTokuten.w.ToString();
		// In a time game the values are time results: the suffix given here is appended to each
		// one and the toku label is cleared.
		if (this.timeGame)
		{
			this.toku.guiText.text = string.Empty;
			this.tokuten.text = string.Concat(this.tokuten.text, "秒");
			this.tokutenmeyasu[0].text = string.Concat(this.tokutenmeyasu[0].text, "秒");
			this.tokutenmeyasu[1].text = string.Concat(this.tokutenmeyasu[1].text, "秒");
			this.tokutenmeyasu[2].text = string.Concat(this.tokutenmeyasu[2].text, "秒");
		}
		// A higher score wins here, and the first threshold x exceeds picks the tier. Example:
		// with y=1000, z=500 and w=200, x=600 fails y but beats z, so coin 1 and victory[1] show.
		// A score at or below w gets victory[3] and no coin, and a defeat overrides the score and
		// shows defeatPic.
		if (!this.timeGame)
		{
			if (this.defeat)
			{
				this.endPic.texture = this.defeatPic;
				this.bigTitle.text = this.victory[4];
			}
			else if (this.endTokuten.x > this.endTokuten.y)
			{
				this.mainCoin[0].SetActive(true);
				this.bigTitle.text = this.victory[0];
			}
			else if (this.endTokuten.x > this.endTokuten.z)
			{
				this.mainCoin[1].SetActive(true);
				this.bigTitle.text = this.victory[1];
			}
			else if (this.endTokuten.x > this.endTokuten.w)
			{
				this.mainCoin[2].SetActive(true);
				this.bigTitle.text = this.victory[2];
			}
			else
			{
				this.bigTitle.text = this.victory[3];
			}
		}
		else //if time game:
		{
			// Time games invert the tests, so lower is better: x=90 with y=60 and z=120 fails y
			// but is under z, giving tier 1.
			if (this.defeat)
			{
				this.endPic.texture = this.defeatPic;
				this.bigTitle.text = this.victory[4];
			}
			else if (this.endTokuten.x < this.endTokuten.y)
			{
				this.mainCoin[0].SetActive(true);
				this.bigTitle.text = this.victory[0];
			}
			else if (this.endTokuten.x < this.endTokuten.z)
			{
				this.mainCoin[1].SetActive(true);
				this.bigTitle.text = this.victory[1];
			}
			else if (this.endTokuten.x < this.endTokuten.w)
			{
				this.mainCoin[2].SetActive(true);
				this.bigTitle.text = this.victory[2];
			}
			else
			{
				this.bigTitle.text = this.victory[3];
			}
		}
		// ENDnotice is called 0.1 s after the panel is filled.
		yield return new UnityEngine.WaitForSeconds(0.1f);
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.SepAI.GetComponent("notice"), "ENDnotice", new object[0], typeof(UnityEngine.MonoBehaviour));
	}
	
	public virtual void Update()
	{
	}
	
	/// <summary>
	/// Closes the result view by sending "end" to the camera and destroying the panel.
	/// </summary>
	public virtual void tudukeru()
	{
		UnityScript.Lang.UnityRuntimeServices.Invoke(this.CameraSC, "BFEND", new object[]
		{
			"end"
		}, typeof(UnityEngine.MonoBehaviour));
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	public virtual void Main()
	{
	}
}
