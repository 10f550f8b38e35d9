/*
 * Places and styles one GUITexture marker: MyPos sets its 50 by 70 pixel box, Change swaps in one
 * of the ten wr textures by index, and ChangeAlpha fades it.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class icon : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D[] wr;

	public icon()
	{
		wr = new UnityEngine.Texture2D[10];
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void MyPos(object posX, object posY, object tex)
	{
		// Subtracting 25 centres the 50-pixel width on posX, and the bottom edge sits 22 pixels
		// above posY, so posX 100 and posY 40 give a box starting at 75, 62.
		guiTexture.pixelInset = new UnityEngine.Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", posX, 25)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", posY, 22)), 50, 70);
	}

	public virtual void ChangeAlpha(object aa)
	{
		UnityEngine.Color color = guiTexture.color;
		color.a = RuntimeServices.UnboxSingle(aa);
		guiTexture.color = color;
	}

	public virtual void Change(object i)
	{
		guiTexture.texture = wr[RuntimeServices.UnboxInt32(i)];
	}

	public virtual void Main()
	{
	}
}
