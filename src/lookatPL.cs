/*
 * Each frame, turns this object toward PL/Camera in the horizontal plane.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class lookatPL : MonoBehaviour
{
    private object pl;
    public virtual void Start()
    {
        pl = GameObject.Find("PL/Camera");
    }

    public virtual void Update()
    {
        object pos = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(pl, "transform"), "position");
        // The camera's y is replaced with this object's height, so the turn has no tilt.
        RuntimeServices.SetProperty(pos, "y", this.transform.position.y);
        this.transform.LookAt(new Vector3(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(pos, "x")), RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(pos, "y")), RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(pos, "z"))));
    }
}
