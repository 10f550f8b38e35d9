/*
 * Sends one stored group of units to a target position by driving a shared formation object
 * through calls made by name. MoveGroupUnit first clears the formation's unit list and adds the
 * group's occupied slots. It then places the formation at the target and calls CPset with the
 * target, LetsGO2 with false, and CPset with Vector3.zero. Last, it calls DeSelected on each
 * member's movement component.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityRuntimeServices = UnityScript.Lang.UnityRuntimeServices;

[Serializable]
public class DecAI : MonoBehaviour
{
    public GameObject FormationBox;

    /// <summary>
    /// Rows are group IDs 0-19 and columns are member slots 0-9; empty slots stay null and are
    /// skipped.
    /// </summary>
    private GameObject[,] grpList = new GameObject[20, 10];

    private GameObject[] grpTgt = new GameObject[20];

    private string MMs = "movementManager";

    #region Methods

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void MoveGroupUnit(object grpID, object tgtPos, object notLeader)
    {
        UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "ResetUnitList",
                                    new object[] {}, typeof (MonoBehaviour));
        var slot = 0;
        // A true notLeader starts adding at slot 1, so only slots 1-9 join the formation.
        if (RuntimeServices.ToBool(notLeader)) slot = 1;
        for (var i = slot; i < 10; i++)
        {
            // grpID must unbox to an int from 0 to 19, or the array access throws.
            if (grpList[RuntimeServices.UnboxInt32(grpID), i] != null)
            {
                UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "AddUnitList2",
                                            new object[] {grpList[RuntimeServices.UnboxInt32(grpID), i]},
                                            typeof (MonoBehaviour));
            }
        }

        FormationBox.transform.position = (Vector3) tgtPos;
        UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "CPset", new object[] {tgtPos},
                                    typeof (MonoBehaviour));
        UnityRuntimeServices.Invoke(FormationBox.GetComponent("Formation"), "LetsGO2", new object[] {false},
                                    typeof (MonoBehaviour));
        UnityRuntimeServices.Invoke(
            FormationBox.GetComponent("Formation"), "CPset", new object[] {Vector3.zero}, typeof (MonoBehaviour));
        // Deselection restarts at slot 0, so slot 0 is deselected even when it was left out of the
        // formation.
        for (slot = 0; slot < 10; slot++)
        {
            if (grpList[RuntimeServices.UnboxInt32(grpID), slot] != null)
                UnityRuntimeServices.Invoke(grpList[RuntimeServices.UnboxInt32(grpID), slot].GetComponent(MMs),
                                            "DeSelected", new object[] {}, typeof (MonoBehaviour));
        }
    }

    public virtual void Main()
    {
    }

    #endregion
}
