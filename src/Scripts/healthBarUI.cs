/*
 * Sets up and positions a single GUITexture health bar. Start hides it off screen at 30% opacity,
 * and callers then move and size it through DrawBar and tint it through MYCLR or ChangeAlpha.
 */
using System;
using UnityEngine;

[Serializable]
public class healthBarUI : MonoBehaviour
{
	public Texture2D bar;

	public virtual void Start()
	{
		// The inset starts beyond the screen edges, so the bar is hidden until DrawBar is first
		// called.
		guiTexture.pixelInset = new Rect(Screen.width + 100, Screen.height + 100, 32, 20);
		Color color = guiTexture.color;
		color.a = 0.3f;
		guiTexture.color = color;
		guiTexture.texture = bar;
	}

	public virtual void Update()
	{
	}

	public virtual void MYCLR(object CC)
	{
		// The argument must unbox to a Color, and its alpha replaces the one set in Start.
		guiTexture.color = (Color)CC;
	}

	public virtual void DrawBar(object posX, object posY, object hp)
	{
		// The bar's left edge is at posX - 16 and its bottom at posY - 4, and its width is 32
		// times hp; for example, hp 0.5 gives a 16-pixel bar that shrinks from the right.
		guiTexture.pixelInset = new Rect(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", posX, 16)), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", posY, 4)), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", 32, hp)), 4);
	}

	public virtual void ChangeAlpha(object aa)
	{
		Color color = guiTexture.color;
		color.a = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(aa);
		guiTexture.color = color;
	}
}
