/*
 * Tells units of the same team when they enter or leave this trigger zone. Start reads the team
 * number from the movementManager on this object's root. On each enter or exit of a BLUE or RED
 * collider, the other unit's team is compared with it. On a match, Zone is called on that unit
 * with true or false and 5.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class ACzone : MonoBehaviour
{
    private string MM = "movementManager";
    private int teamNum;
    private Transform ROOT;

    public virtual void Start()
    {
        ROOT = this.transform.root;
        teamNum = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(ROOT.GetComponent(MM), "teamNum", new object[0], typeof(MonoBehaviour)));
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "BLUE" || other.tag == "RED")
        {
            // Skips the root so the unit carrying this zone never flags itself.
            if (other.transform != ROOT)
            {
                Component otherMM = other.gameObject.GetComponent(MM);
                if (RuntimeServices.EqualityOperator(teamNum, UnityRuntimeServices.Invoke(otherMM, "teamNum", new object[0], typeof(MonoBehaviour)))) UnityRuntimeServices.Invoke(otherMM, "Zone", new object[] { true, 5 }, typeof(MonoBehaviour));
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.tag == "BLUE" || other.tag == "RED")
        {
            if (other.transform != ROOT)
            {
                Component otherMM = other.gameObject.GetComponent(MM);
                if (RuntimeServices.EqualityOperator(teamNum, UnityRuntimeServices.Invoke(otherMM, "teamNum", new object[0], typeof(MonoBehaviour)))) UnityRuntimeServices.Invoke(otherMM, "Zone", new object[] { false, 5 }, typeof(MonoBehaviour));
            }
        }
    }
}
