/*
 * Forwards a mouse release on a pad button to the HQcomPad on its parent: type 0 hides the parent
 * pad, types 1 to 3 call Btn with that number, and any other value does nothing.
 */
using UnityEngine;

[System.Serializable]
public class HQcomPadBtn : MonoBehaviour
{
	public int btnType;
	
	private Component HQcomPadSC;
	
	public virtual void Start()
	{
		HQcomPadSC = transform.parent.GetComponent("HQcomPad");
	}
	
	public virtual void Update()
	{
	}
		
	public virtual void OnMouseUp()
	{
		switch (btnType) {
		case 0:
			transform.parent.gameObject.SetActive(false);
			break;
		case 1:
			((HQcomPad)HQcomPadSC).Btn(1);
			break;
		case 2:
			((HQcomPad)HQcomPadSC).Btn(2);
			break;
		case 3:
			((HQcomPad)HQcomPadSC).Btn(3);
			break;
		default:
			break;
		}
	}
	
}
