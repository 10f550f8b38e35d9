/*
 * Draws a 64-pixel icon that follows a game object on screen. Target picks the icon, its alpha and
 * its height, registers this symbol with the object and its children, and stores the object.
 * Update then projects a point above the object through the player camera every frame. Start
 * allows one second of grace before a missing target destroys the symbol.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class unitSymbol_other : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture2D[] icon;

	private UnityEngine.GameObject TGT;

	private int posOfAboveUnit;

	private bool initial;

	private object PLCamera;

	public unitSymbol_other()
	{
		this.icon = new UnityEngine.Texture2D[10];
		posOfAboveUnit = 10;
	}

	public virtual IEnumerator Start()
	{
		PLCamera = UnityEngine.GameObject.Find("PL").transform.Find("Camera");
		// Until initial is set, a symbol whose Target call has not yet arrived is left alone
		// rather than destroyed.
		yield return new UnityEngine.WaitForSeconds(1);
		initial = true;
	}

	public virtual void Update()
	{
		if (TGT != null)
		{
			object screenPos = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(PLCamera, "camera"), "WorldToScreenPoint", new object[1]
			{
				TGT.transform.position + UnityEngine.Vector3.up * posOfAboveUnit
			}, typeof(UnityEngine.MonoBehaviour));
			// Subtracting half the screen width turns camera pixels into offsets from the centre,
			// and subtracting 32 centres the icon, so on an 800-wide screen x = 500 gives an inset
			// of 68. The icon's bottom edge sits at the projected point.
			guiTexture.pixelInset = new UnityEngine.Rect(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Addition", -UnityEngine.Screen.width / 2, UnityRuntimeServices.GetProperty(screenPos, "x")), 32)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(screenPos, "y"), UnityEngine.Screen.height / 2)), 64, 64);
		}
		else if (TGT == null && initial)
		{
			// This is also reached when a target destroyed in Unity compares equal to null, so the
			// symbol removes itself once its unit is gone.
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Target(object tgt, object symbolType, object alpa, object above)
	{
		guiTexture.texture = icon[RuntimeServices.UnboxInt32(symbolType)];
		UnityEngine.Color color = guiTexture.color;
		color.a = RuntimeServices.UnboxSingle(alpa);
		guiTexture.color = color;
		posOfAboveUnit = RuntimeServices.UnboxInt32(above);
		// DontRequireReceiver lets the broadcast reach objects that have no RegisterSymbol method
		// without raising an error.
		UnityRuntimeServices.Invoke(tgt, "BroadcastMessage", new object[3]
		{
			"RegisterSymbol",
			gameObject,
			UnityEngine.SendMessageOptions.DontRequireReceiver
		}, typeof(UnityEngine.MonoBehaviour));
		TGT = (tgt is UnityEngine.GameObject) ? ((UnityEngine.GameObject)tgt) : ((UnityEngine.GameObject)RuntimeServices.Coerce(tgt, typeof(UnityEngine.GameObject)));
	}

	public virtual void Main()
	{
	}
}
