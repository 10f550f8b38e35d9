/*
 * Keeps up to 15 unit objects in a line formation and steers them toward a target point. Units are
 * registered with AddUnitList or AddUnitList2. CPset stores the target, builds evenly spaced slots
 * with MakeFormation and assigns them through CalPos. While the target is set, Update turns the
 * formation toward it and reassigns the slots every frame. LetsGO or LetsGO2 then sends each
 * assigned unit its final slot at the group speed minSpd, and clears the target and the speed.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[Serializable]
public class Formation : MonoBehaviour
{
	private Vector3 CP=Vector3.zero;
	private GameObject[] unitList = new GameObject[20];
	private object lastTime;
	private int numOfAllUnits;
	private Vector3[] FPos = new Vector3[15];
	private Vector2[] posList = new Vector2[15];
	private int minSpd = 100;
	private string UnitScript = "movementManager";
	private Vector3 TLpos = new Vector3(0, 0, 20);
	public virtual void Start()
	{
		// Detaching keeps the formation's position and rotation from following a former parent.
		transform.parent = null;
		lastTime = Time.time;
	}

	public virtual void Update()
	{
		if (CP != Vector3.zero)
		{
			transform.LookAt(CP);
			CalPos();
		}
	}

	public virtual void CPset(object p)
	{
		CP = (Vector3) p;
		MakeFormation(numOfAllUnits);
		transform.LookAt(CP);
		CalPos();
	}

	public virtual void AddUnitList(GameObject unit, int num)
	{
		// An index of 0 starts a new group by clearing the slots and the count, so units must be
		// added in order from 0; the count then becomes num + 1.
		if (num == 0)
		{
			numOfAllUnits = 0;
			for (int i = 0; i < 15; i++)
				unitList[i] = null;
		}
		unitList[num] = unit;
		object SPD = UnityRuntimeServices.Invoke(unit.GetComponent(UnitScript), "ReturnSpd", new object[0], typeof(MonoBehaviour));
		// A reported speed of 0 is ignored, so minSpd keeps the lowest nonzero speed, starting
		// from 100.
		if (Convert.ToSingle(SPD) != 0 && Convert.ToSingle(SPD) < minSpd)
			minSpd = Convert.ToInt32(SPD);
		numOfAllUnits = num + 1;
	}

	public virtual void CalPos()
	{
		for (int i = 0; i < 15; i++)
		{
			if (unitList[i] != null)
			{
				// The score is the unit's normalized local x scaled to the range 0..200: a unit
				// straight to the left scores 0 and one straight to the right scores 200.
				posList[i] = new Vector2(i, (transform.InverseTransformPoint(unitList[i].transform.position).normalized.x * 100) + 100);
			}
			else
			{
				// Empty slots get a sentinel with y = -99 so sorting puts them last.
				posList[i] = new Vector2(99, -99);
			}
		}
		// Sorts by score, highest first; uplist's difference is truncated to int, so scores less
		// than 1 apart compare as equal.
		System.Array.Sort(posList, (a, b) => (int) uplist(a, b));
		// The i-th unit counted from the right gets slot FPos[i], which MakeFormation lays out
		// from right to left.
		for (int i = 0; i < numOfAllUnits; i++)
		{
			if (posList[i] != new Vector2(99, -99) && !Equals(unitList[(int)posList[i].x], 99))
				UnityRuntimeServices.Invoke(unitList[(int)posList[i].x].GetComponent(UnitScript), "SetPointSub", new object[] { transform.TransformPoint(FPos[i]), true }, typeof(MonoBehaviour));
		}
	}

	public virtual float uplist(object a, object b)
	{
		float x;
		float y;
		x = ((Vector2) a).y;
		y = ((Vector2) b).y;
		return  y  -  x ;
	}

	public virtual void MakeFormation(object num)
	{
		float offset = 0;
		// Even counts shift the slots by half a spacing to centre the line. For example, 3 units
		// give x = 15, 0, -15 and 4 units give 22.5, 7.5, -7.5, -22.5, because num / 2 is integer
		// division.
		if (Convert.ToInt32(num) % 2   == 0)
			offset = -0.5f;
		for (int i = 0; i < numOfAllUnits; i++)
		{
			FPos[i] = new Vector3( (Mathf.Round(Convert.ToInt32(num) / 2)-i+offset)*15, 0, 0 ) ;
		}
	}

	public virtual void LetsGO(object backMove)
	{
		for (int i = 0; i < numOfAllUnits; i++)
		{
			if (posList[i] != new Vector2(99, -99))
			{
                UnityRuntimeServices.Invoke(unitList[(int)posList[i].x].GetComponent(UnitScript), "SetPoint",
                    new object[] { transform.TransformPoint(FPos[i]), transform.TransformPoint(FPos[i]), true, backMove }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(unitList[(int)posList[i].x].GetComponent(UnitScript), "ChangeSpd", new object[] { minSpd }, typeof(MonoBehaviour));
			}
			else
				Debug.Log("null");
		}
		// Clearing CP stops Update from reassigning slots, and minSpd returns to 100 for the next
		// group.
		CP = Vector3.zero;
		minSpd = 100;
	}

	public virtual void LetsGO2(object backMove)
	{
		for (int i = 0; i < numOfAllUnits; i++)
		{
			if (posList[i] != new Vector2(99, -99))
			{
                // A unit that answers true to teamL goes to TLpos, 20 units ahead of the formation
                // centre; this overwrites the slot until the next MakeFormation.
                if (Convert.ToBoolean(UnityRuntimeServices.Invoke(unitList[(int)posList[i].x].GetComponent(UnitScript), "teamL", new object[0], typeof(MonoBehaviour))))
                {
                    FPos[i] = TLpos;
                }
                UnityRuntimeServices.Invoke(unitList[(int)posList[i].x].GetComponent(UnitScript), "SetPoint",
                    new object[] { transform.TransformPoint(FPos[i]), transform.TransformPoint(FPos[i]), false, backMove }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(unitList[(int)posList[i].x].GetComponent(UnitScript), "ChangeSpd", new object[] { minSpd }, typeof(MonoBehaviour));
			}
			
		}
		CP = Vector3.zero;
		minSpd = 100;   
	}

	public virtual void ResetUnitList()
	{
		for (int i = 0; i < 15; i++)
			unitList[i] = null;
		numOfAllUnits = 0;
	}

	public virtual void AddUnitList2(GameObject unit)
	{
		for (int i = 0; i < 15; i++)
		{
			// Takes the first empty slot; if all 15 slots are full, the unit is not added.
			if (unitList[i] == null)
			{
				unitList[i] = unit;
				if (Convert.ToSingle(UnityRuntimeServices.Invoke(unit.GetComponent(UnitScript), "ReturnSpd", new object[0], typeof(MonoBehaviour))) < minSpd)
					minSpd = Convert.ToInt32(UnityRuntimeServices.Invoke(unit.GetComponent(UnitScript), "ReturnSpd", new object[0], typeof(MonoBehaviour)));
				numOfAllUnits = numOfAllUnits + 1;
				break;
			}
		}
	}

	public void Main()
	{
	}
}
