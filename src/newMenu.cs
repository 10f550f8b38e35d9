using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class newMenu : MonoBehaviour
{
	public int Snum;
	
	public virtual void Start()
	{
		float b = 0;
		
		var i = guiTexture.color;
		i.a = b;
		guiTexture.color = i;
	}
	
	
	public virtual void Update()
	{	
	}
			
	public virtual void OnMouseOver()
	{
		float b = 1;
		
		var i = guiTexture.color;
		
		i.a = b;
		guiTexture.color = i;
	}
	
	public virtual void OnMouseExit()
	{
		float b = 0;
		
		var i = guiTexture.color;
		
		i.a = b;
		guiTexture.color = i;
	}
	
	public virtual void OnMouseUp()
	{	
		if(Application.CanStreamedLevelBeLoaded(Snum))
		{
			Application.LoadLevel(Snum);
		}
	}
}
