/*
 * Feeds supply to one unit at a time while it stays inside this trigger. OnTriggerEnter claims the
 * first BLUE or RED collider whose movementManager teamL returns true and records the time. Update
 * then calls AddSupply with addSupply every two seconds. OnTriggerExit releases the unit only when
 * that same object leaves.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class supply : MonoBehaviour
{
    private GameObject supplyingTo;
    private int supplyTime;
    private object lastTime;
    public int supplyDoneTime;
    private string MM;
    public int addSupply;
    private int initialSupply;
    public supply()
    {
        this.supplyDoneTime = 10;
        this.MM = "movementManager";
        this.addSupply = 2;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // With lastTime 5, the first payment comes just after 7 and one follows every two seconds
        // after that, each adding addSupply (2 by default).
        if (this.supplyingTo != null && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.lastTime, 2), Time.time)))
        {
            this.lastTime = Time.time;
            UnityRuntimeServices.Invoke(this.supplyingTo.gameObject.GetComponent(this.MM), "AddSupply", new object[] {
                        this.addSupply}, typeof(MonoBehaviour));
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // While a unit is being supplied, other units entering the trigger are ignored. They are
        // not queued, so one must re-enter after the current unit leaves.
        if (supplyingTo == null)
        {
            if (other.tag == "BLUE" || other.tag == "RED")
            {
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(UnityRuntimeServices.Invoke(other.gameObject.GetComponent(this.MM), "teamL", new object[0], typeof(MonoBehaviour))))
                {
                    this.supplyingTo = other.gameObject;
                    this.lastTime = Time.time;
                }
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (this.supplyingTo != null)
        {
            // Exits by other colliders leave the current unit in place.
            if (this.supplyingTo == other.gameObject)
            {
                this.supplyingTo = null;
            }
        }
    }
}
