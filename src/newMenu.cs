/*
 * Makes a menu entry's GUITexture visible only while the mouse is over it, starting hidden, and
 * loads scene Snum on release when that scene can be loaded.
 */
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class newMenu : MonoBehaviour
{
	public int Snum;
	
	public virtual void Start()
	{
		var color = guiTexture.color;
		color.a = 0;
		guiTexture.color = color;
	}
	
	
	public virtual void Update()
	{	
	}
			
	public virtual void OnMouseOver()
	{
		var color = guiTexture.color;
		
		color.a = 1;
		guiTexture.color = color;
	}
	
	public virtual void OnMouseExit()
	{
		var color = guiTexture.color;
		
		color.a = 0;
		guiTexture.color = color;
	}
	
	public virtual void OnMouseUp()
	{	
		if(Application.CanStreamedLevelBeLoaded(Snum))
		{
			Application.LoadLevel(Snum);
		}
	}
}
