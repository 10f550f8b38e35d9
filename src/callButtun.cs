/*
 * Drives an on-screen button drawn as a GUITexture. Hovering brightens it, clicking asks the
 * camera's CameraRay component to activate the SP value, and LockCtrl dims the button and blocks
 * both hovering and clicking. An alpha of 1 means hovered, 0.4 means idle, and 0.1 means locked or
 * just started.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class callButtun : MonoBehaviour
{
	public string SP;
	public Texture2D normalTex;
	public Texture2D hoverTex;
	
	public int xpos;
	
	private object CameraRaySC;
	
	private bool locked;
	
	private object lastTime;

	public virtual void Start()
	{
		this.guiTexture.texture = normalTex;
		Color color = this.guiTexture.color;
		color.a = 0.1f;
		this.guiTexture.color = color;
		this.transform.parent = null;
		this.transform.position = new Vector3(0.5f, 0.5f, 0);
		// The inset is measured from the screen centre. On an 800 by 600 screen with xpos 10, the
		// button sits at -390, 255 and is 36 by 77 pixels.
		this.guiTexture.pixelInset=new Rect(-Screen.width/2+xpos,Screen.height/2-45,36,77);
		
		CameraRaySC = UnityEngine.GameObject.Find("PL").transform.Find("Camera").GetComponent("CameraRay");
		
		lastTime=Time.time;

	}

	public virtual void Update()
	{
		// Every thirty seconds the inset is rebuilt, so the button follows any change in screen
		// size.
		if (Time.time > (float) lastTime + 30){
			this.guiTexture.pixelInset=new Rect(-Screen.width/2+xpos,Screen.height/2-45,36,77);
			lastTime = Time.time;
		} 
	}

	public virtual void OnMouseEnter()
	{
		if (!locked)
		{
			Color color = this.guiTexture.color;
			color.a = 1;
			this.guiTexture.color = color;
		}
	}

	public virtual void OnMouseExit()
	{
		if (!locked)
		{
			Color color = this.guiTexture.color;
			color.a = 0.4f;
			this.guiTexture.color = color;
		}
		else
		{
			Color color = this.guiTexture.color;
			color.a = 0.1f;
			this.guiTexture.color = color;
		}
	}

	public virtual void OnMouseUp()
	{
		if (!locked)
			UnityRuntimeServices.Invoke(CameraRaySC, "SPActivate", new object[] {
						SP}, typeof(MonoBehaviour));
	}

	public virtual void LockCtrl(object i)
	{
		// The argument must be a boxed bool.
		locked=(RuntimeServices.UnboxBoolean(i));
if (locked)
{
	Color color = this.guiTexture.color;
	color.a = 0.1f;
	this.guiTexture.color = color;
}
else
{
Color color = this.guiTexture.color;
color.a = 0.4f;
this.guiTexture.color = color;

}
	}

	public virtual void Main()
	{
	}
}
