/*
 * Registers this object with the NovemberAI component on the NovAI object at start, passing myID
 * and its own GameObject twice. It then returns testStat on request and only logs each StrCommand
 * it receives.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class testOctAI : MonoBehaviour
{
    public int myID;
    public Vector4 testStat;
    public testOctAI()
    {
    }

    public virtual void Start()
    {
        // GameObject.Find returns null when no NovAI object exists, so the call would then throw.
        UnityRuntimeServices.Invoke(GameObject.Find("NovAI").GetComponent("NovemberAI"), "RegisterAI", new object[] {
                    this.gameObject,
                    this.myID,
                    this.gameObject}, typeof(MonoBehaviour));
    }

    public virtual void Update()
    {
    }

    public virtual Vector4 ReturnTeamStat()
    {
        return this.testStat;
    }

    public virtual void StrCommand(int id, Vector3 pos, GameObject tgt1, GameObject tgt2)
    {
        Debug.Log("testOctAI " + this.myID + " StrCommand " + id + " " + pos);
    }
}
