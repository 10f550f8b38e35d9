/*
 * Button under the deployment panel. Start finds the parent's Bf component, and on mouse release
 * the button either calls Diff with diffLvl or, when startBtn is set, calls startGame.
 */
using UnityEngine;

[System.Serializable]
public class BfBtn : UnityEngine.MonoBehaviour
{
	private UnityEngine.Component BfSC;
	public int diffLvl = 1;
	public bool startBtn;
	public virtual void Start()
	{
		BfSC = this.transform.parent.GetComponent("Bf");
		if (BfSC == null)
		{
			UnityEngine.Debug.Log("BfSC is null");
		}
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnMouseUp()
	{
		if (!startBtn)
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(BfSC, "Diff", new object[]
			{
				this.diffLvl
			}, typeof(UnityEngine.MonoBehaviour));
		}
		else
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(BfSC, "startGame", new object[0], typeof(UnityEngine.MonoBehaviour));
		}
	}
	
	public virtual void Main()
	{
	}
}
