/*
 * Drives a chase camera rig that follows one unit. Target parents the rig to a unit, picks a scale
 * factor from ratio and calls ChangePos, which sets a random offset around the unit or moves the
 * rig into the unit's gunCamera mount; Update then aims the rig and drifts it every frame. Start
 * looks up the child Camera object and its flyCamera component, which stay inactive until Target
 * gets a non-null unit. RegisterUnit keeps RED and BLUE units in UnitListNew.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class flyCameraMove : MonoBehaviour
{
	private object myCamera;
	
	private object myCameraSC;
	
	private string UnitScript = "movementManager";
	
	public GameObject tgt;
	
	private Vector3 tgtPos;
	
	public float changePosSpan = 2.5f;
	
	private object lastChange;
	
	private Vector3 newPos = Vector3.zero;
	
	private Vector3 newMove = Vector3.zero;
	
	private bool guncamera;
	
	public int NumOfUnits = 300;
	
	private int NumOfUnitsCount;
	
	private UnityScript.Lang.Array UnitListNew;
	
	public float[] ratio = new float[20];
	
	private float CRatio = 1f;

	public flyCameraMove()
	{
		// The array is sized from NumOfUnits as it stands when the object is built.
		UnitListNew = new UnityScript.Lang.Array(NumOfUnits);
	}
	
	public virtual void Start()
	{
		// Detaching first means the rig does not move with its spawner before a target is set.
		gameObject.transform.parent = null;
		myCamera = transform.Find("Camera");
		// myCameraSC is the flyCamera component that Target later switches between gun and free
		// modes.
		myCameraSC = UnityRuntimeServices.Invoke(myCamera, "GetComponent", new object[1] { "flyCamera" }, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(myCamera, "gameObject"), "SetActive", new object[1] { false }, typeof(MonoBehaviour));
		lastChange = Time.time;
	}

	public virtual void Update()
	{
		// Nothing happens until Target has given a non-null unit.
		if (tgt != null)
		{
			if (guncamera == false)
			{
				transform.LookAt(tgt.transform.position);
			}
			else
			{
				// With an interpolation factor of 1, Slerp returns the parent's rotation, so the
				// rig copies the gun mount's rotation exactly.
				transform.rotation = Quaternion.Slerp(transform.rotation, transform.parent.rotation, 1);
			}
			// Translate works in local space by default, so newMove is a speed in the rig's own
			// axes, scaled per second by deltaTime.
			transform.Translate(newMove * Time.deltaTime);
		}
	}

	public virtual void ChangePos()
	{
		guncamera = false;
		object gunCam = null;
		// The mount is looked for directly under the unit first and then under its Turret child.
		if (tgt.transform.Find("gunCamera"))
		{
			gunCam = tgt.transform.Find("gunCamera");
		}
		else if (tgt.transform.Find("Turret/gunCamera"))
		{
			gunCam = tgt.transform.Find("Turret/gunCamera");
		}
		float posType;
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(gunCam, null))
		{
			// Rounding a value from 0.5 to 9.4 gives shot types 1 to 9, and type 9, the gun mount
			// view, can only come up when a mount exists; without one the range stops at 8.4, so
			// types 1 to 8.
			posType = Mathf.Round(UnityEngine.Random.Range(0.5f, 9.4f));
		}
		else
		{
			posType = Mathf.Round(UnityEngine.Random.Range(0.5f, 8.4f));
		}
		// Integer Range excludes its upper bound, so side is 2 or 3, depth 3 or 4 and height 1 or
		// 2.
		int sideOffset = UnityEngine.Random.Range(2, 4);
		int depthOffset = UnityEngine.Random.Range(3, 5);
		int heightOffset = UnityEngine.Random.Range(1, 3);
		if (posType == 1f)
		{
			newPos = new Vector3(sideOffset, heightOffset, -depthOffset);
		}
		else if (posType == 2f)
		{
			newPos = new Vector3(-sideOffset, heightOffset, -depthOffset);
		}
		else if (posType == 3f)
		{
			newPos = new Vector3(sideOffset, heightOffset, depthOffset);
		}
		else if (posType == 4f)
		{
			newPos = new Vector3(-sideOffset, heightOffset, depthOffset);
		}
		else if (posType == 5f)
		{
			newPos = new Vector3(0, heightOffset * 1.5f, depthOffset);
		}
		else if (posType == 6f)
		{
			newPos = new Vector3(0, heightOffset, depthOffset * 1.5f);
		}
		else if (posType == 7f)
		{
			newPos = new Vector3(sideOffset * 1.5f, heightOffset * 1.5f, 0);
		}
		else if (posType == 8f)
		{
			newPos = new Vector3(-sideOffset * 1.5f, heightOffset * 1.5f, 0);
		}
		else if (posType == 9f)
		{
			// Type 9 reparents the rig to the gun mount and puts it at the mount's origin, and
			// guncamera makes Update copy the mount's rotation instead of looking at the unit.
			newPos = Vector3.zero;
			Transform selfTransform = base.transform;
			object parentObj = gunCam;
			if (!(parentObj is Transform))
			{
				parentObj = Boo.Lang.Runtime.RuntimeServices.Coerce(parentObj, typeof(Transform));
			}
			selfTransform.parent = (Transform)parentObj;
			guncamera = true;
		}
		// Example: type 1 with side 3, height 2 and depth 4 gives (3, 2, -4); with CRatio 2 that
		// becomes (6, 4, -8).
		newPos.x *= CRatio;
		newPos.y *= CRatio;
		newPos.z *= CRatio;
		transform.localPosition = newPos;
		if (posType == 5f)
		{
			object forwardSpeed = UnityEngine.Random.Range(-1, -3);
			newMove = new Vector3(0, 0, Boo.Lang.Runtime.RuntimeServices.UnboxSingle(forwardSpeed));
		}
		else if (posType == 9f)
		{
			newMove = Vector3.zero;
		}
		else
		{
			// Other shot types drift in a random direction, with the vertical part replaced by 0
			// or 1.
			newMove = UnityEngine.Random.insideUnitSphere * 1;
			newMove.y = UnityEngine.Random.Range(0, 2);
		}
	}

	public virtual void RegisterUnit(object tag, object GO)
	{
		// Only units tagged BLUE or RED are stored, in the order they register.
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(tag, "BLUE") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(tag, "RED"))
		{
			UnitListNew[NumOfUnitsCount] = GO;
			NumOfUnitsCount++;
			if (NumOfUnitsCount > 299)
			{
				NumOfUnits += 50;
			}
		}
	}

	public virtual void Target(object i)
	{
		// The argument is coerced to a GameObject, and a null result switches the camera off.
		object target = i;
		if (!(target is GameObject))
		{
			target = Boo.Lang.Runtime.RuntimeServices.Coerce(target, typeof(GameObject));
		}
		tgt = (GameObject)target;
		if (tgt != null)
		{
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(myCamera, "gameObject"), "SetActive", new object[1] { true }, typeof(MonoBehaviour));
			// Units other than FB(Clone) get their scale from ratio, indexed by the integer
			// unitSymbol of their movementManager script; FB(Clone) always uses 3.
			if (tgt.name != "FB(Clone)")
			{
				object symbol = UnityRuntimeServices.Invoke(tgt.GetComponent(UnitScript), "unitSymbol", new object[0], typeof(MonoBehaviour));
				CRatio = ratio[Boo.Lang.Runtime.RuntimeServices.UnboxInt32(symbol)];
			}
			else
			{
				CRatio = 3f;
			}
			gameObject.transform.parent = null;
			gameObject.transform.parent = tgt.transform;
			// ChangePos may reparent the rig to the gun mount, which decides which mode the
			// flyCamera component is given below.
			ChangePos();
			transform.localPosition = newPos;
			if (guncamera)
			{
				UnityRuntimeServices.Invoke(myCameraSC, "gunCameraMode", new object[1] { true }, typeof(MonoBehaviour));
				return;
			}
			UnityRuntimeServices.Invoke(myCameraSC, "gunCameraMode", new object[1] { false }, typeof(MonoBehaviour));
			UnityRuntimeServices.Invoke(myCameraSC, "Target", new object[1] { tgt }, typeof(MonoBehaviour));
		}
		else
		{
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(myCamera, "gameObject"), "SetActive", new object[1] { false }, typeof(MonoBehaviour));
		}
	}

	public virtual void EVACUATE()
	{
		// Setting the parent to null keeps the rig at its current world position but stops it
		// following the unit.
		transform.parent = null;
	}
}
