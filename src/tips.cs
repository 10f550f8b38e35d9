/*
 * Sizes a GUITexture to width by hight pixels and pins it to the top-left screen corner, with
 * offsets measured from the screen centre.
 */
using System;

[Serializable]
public class tips : UnityEngine.MonoBehaviour
{
	public int width;

	public int hight;

	public tips()
	{
	}

	public virtual void Start()
	{
		guiTexture.pixelInset = new UnityEngine.Rect(-UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2 - hight, width, hight);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
