/*
 * At start, levels pos to this object's height and turns toward it, so the facing has no tilt.
 */
using System;
using UnityEngine;

[Serializable]
public class firstLook : MonoBehaviour
{
    public Vector3 pos;
    public virtual void Start()
    {
        pos.y = this.transform.position.y;
        this.transform.LookAt(new Vector3(pos.x, pos.y, pos.z));
    }

    public virtual void Update()
    {
    }
}
