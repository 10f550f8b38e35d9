/*
 * Collects RED units entering this trigger into a line formation, then sends them together toward
 * the object named AnID. CalMiddlePoint marks points 10% and 90% of the way there and builds a
 * unit vector across the path. MakeFormation and MakeFormation2 then lay out poolUnit slots at
 * each point. Each arriving unit is halted and given its two slots and the goal as waypoints. When
 * poolUnit units are held, or ForceGO runs, GoOrder releases them all and empties the pool. Units,
 * FPos and FPos2 each hold ten entries, which bounds poolUnit.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class nordSpread : MonoBehaviour
{
    public string AnID;
    private GameObject An;
    private int AnP = 100;
    public int interval = 10;
    /// <summary>
    /// Position of the AnID object; it stays null when no such object is found.
    /// </summary>
    private object Apos;
    public int poolUnit = 3;
    private int unitNum;
    /// <summary>
    /// Filled in arrival order; GoOrder empties every slot.
    /// </summary>
    private GameObject[] Units = new GameObject[10];
    private string MMs = "movementManager";
    private object middlePoint;
    private object rightPos;
    public virtual void Start()
    {
        An = GameObject.Find(AnID);
        if (An != null)
        {
            Apos = An.transform.position;
        }
        CalMiddlePoint();
    }

    public virtual void Update()
    {
    }

    private Vector3[] FPos = new Vector3[10];
    public virtual void OnTriggerEnter(Collider other)
    {
        if (other != null && other.tag == "RED")
        {
            // unitNum counts arrivals since the last release and picks the slot, so the third
            // arrival uses index 2 in Units, FPos and FPos2.
            unitNum++;
            Units[unitNum - 1] = other.gameObject;
            Debug.Log(unitNum - 1);
            object firstPos = FPos[unitNum - 1];
            object secondPos = FPos2[unitNum - 1];
            object goal = Apos;
            if (other != null)
            {
                // Chasing and movement are stopped first, then three waypoints are queued: the
                // slot at 10%, the slot at 90%, then the goal.
                UnityRuntimeServices.Invoke(other.GetComponent(MMs), "StopChase", new object[0], typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(other.GetComponent(MMs), "ForcedHalt", new object[0], typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(other.GetComponent(MMs), "SpreadNodeMoving", new object[] { true }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(other.GetComponent(MMs), "SetWaypoint", new object[] { firstPos, false, false }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(other.GetComponent(MMs), "SetWaypoint", new object[] { secondPos, false, false }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(other.GetComponent(MMs), "SetWaypoint", new object[] { goal, false, false }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(other.GetComponent(MMs), "MakeRotate1RdyTrue", new object[0], typeof(MonoBehaviour));
            }
            // Once the pool is full every held unit is released; GoOrder resets unitNum to 0.
            if (unitNum >= poolUnit)
            {
                Debug.Log("gogogo");
                GoOrder(goal);
            }
        }
    }

    public virtual void GoOrder(object pos)
    {
        int i = 0;
        // Walks all ten slots, not just unitNum of them, and nulls each one so the next group
        // starts empty.
        for (; i < 10; i++)
        {
            if (Units[i] != null)
            {
                // Each unit leaves spread mode and is made ready to move before nextNord hands it
                // the goal.
                UnityRuntimeServices.Invoke(Units[i].GetComponent(MMs), "SpreadNodeMoving", new object[] { false }, typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(Units[i].GetComponent(MMs), "MakeMoveRdyTrue", new object[0], typeof(MonoBehaviour));
                UnityRuntimeServices.Invoke(Units[i].GetComponent(MMs), "nextNord", new object[] { pos }, typeof(MonoBehaviour));
            }
            Units[i] = null;
        }
        unitNum = 0;
    }

    private Vector3[] FPos2 = new Vector3[10];
    public virtual void CalMiddlePoint()
    {
        Vector3 centerPos = this.transform.position;
        // xdist and zdist form the horizontal vector from this trigger to the goal; a goal 100
        // units along +x gives 100 and 0.
        object xdist = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(Apos, "x"), centerPos.x);
        object zdist = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(Apos, "z"), centerPos.z);
        // Packs two ground points into one Vector4: x,y is 10% along the path and z,w is 90%. With
        // this trigger at the origin and the goal at (100, 0, 0), they are (10, 0) and (90, 0).
        middlePoint = new Vector4(
            RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", centerPos.x, RuntimeServices.InvokeBinaryOperator("op_Multiply", xdist, 0.1f))),
            RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", centerPos.z, RuntimeServices.InvokeBinaryOperator("op_Multiply", zdist, 0.1f))),
            RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", centerPos.x, RuntimeServices.InvokeBinaryOperator("op_Multiply", xdist, 0.9f))),
            RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", centerPos.z, RuntimeServices.InvokeBinaryOperator("op_Multiply", zdist, 0.9f))));
        // (-zdist, 0, xdist) is the path direction turned 90 degrees in the horizontal plane; the
        // example gives (0, 0, 1).
        rightPos = new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeUnaryOperator("op_UnaryNegation", zdist)), 0, RuntimeServices.UnboxSingle(xdist)).normalized;
        MakeFormation(poolUnit);
    }

    public virtual void MakeFormation(object poolUnit)
    {
        float c = 0f;
        // An even count gets a half-step shift, so the slots sit symmetrically about the path.
        if (RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Modulus", poolUnit, 2), 0)) c = -0.5f;
        for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, poolUnit)); i++)
        {
            // poolUnit 4 with interval 10 gives steps 1.5, 0.5, -0.5 and -1.5, placing slots 15,
            // 5, -5 and -15 units across the path.
            float step = Mathf.Round(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", poolUnit, 2))) - i + c;
            object offset = RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Multiply", rightPos, step), interval);
            // Slot height is this trigger's y, while middlePoint.x and .y supply the 10% point's x
            // and z.
            FPos[i] = (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", offset, new Vector3(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(middlePoint, "x")), this.transform.position.y, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(middlePoint, "y"))));
        }
        MakeFormation2(poolUnit);
    }

    public virtual void MakeFormation2(object poolUnit)
    {
        // Same layout as MakeFormation, but centred on the 90% point stored in middlePoint.z and
        // .w.
        float c = 0f;
        if (RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Modulus", poolUnit, 2), 0)) c = -0.5f;
        for (int i = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", i, poolUnit)); i++)
        {
            float step = Mathf.Round(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Division", poolUnit, 2))) - i + c;
            object offset = RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Multiply", rightPos, step), interval);
            FPos2[i] = (Vector3)RuntimeServices.InvokeBinaryOperator("op_Addition", offset, new Vector3(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(middlePoint, "z")), this.transform.position.y, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(middlePoint, "w"))));
        }
    }

    /// <summary>
    /// Releases whatever units are held toward the goal without waiting for the pool to fill.
    /// </summary>
    public virtual void ForceGO()
    {
        GoOrder(Apos);
        Debug.Log("forced release");
    }
}
