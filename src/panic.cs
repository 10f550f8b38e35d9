/*
 * Shows one 16 by 16 pixel GUITexture marker chosen from five textures. Start shows tex[0], MyPos
 * picks a texture by index and moves it, and ChangeAlpha fades it while keeping its colour.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class panic : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D[] tex;

	public panic()
	{
		tex = new UnityEngine.Texture2D[5];
	}

	public virtual void Start()
	{
		guiTexture.texture = tex[0];
	}

	public virtual void Update()
	{
	}

	public virtual void MyPos(object posX, object posY, object num)
	{
		guiTexture.texture = tex[RuntimeServices.UnboxInt32(num)];
		// Subtracting 8 centres the 16-pixel square on posX, and its bottom edge sits 22 pixels
		// above posY.
		guiTexture.pixelInset = new UnityEngine.Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", posX, 8)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", posY, 22)), 16, 16);
	}

	public virtual void ChangeAlpha(object aa)
	{
		UnityEngine.Color color = guiTexture.color;
		color.a = RuntimeServices.UnboxSingle(aa);
		guiTexture.color = color;
	}

	public virtual void Main()
	{
	}
}
