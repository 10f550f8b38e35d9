/*
 * Button under the result panel. On mouse release it reloads scene 0 when endBtn is set; otherwise
 * it calls the parent Bf_end's tudukeru.
 */
using UnityEngine;

[System.Serializable]
public class Bf_endBtn : UnityEngine.MonoBehaviour
{
	private UnityEngine.Component BfendSC;
	public bool endBtn;
	public virtual void Start()
	{
		this.BfendSC = this.transform.parent.GetComponent("Bf_end");
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnMouseUp()
	{
		if (endBtn)
		{
			UnityEngine.Debug.Log("end");
			UnityEngine.Application.LoadLevel(0);
		}
		else
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(this.BfendSC, "tudukeru", new object[0], typeof(UnityEngine.MonoBehaviour));
		}
	}
	
	public virtual void Main()
	{
	}
}
