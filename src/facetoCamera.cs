/*
 * While face is true, turns this object each frame toward PL's horizontal position, keeping its
 * own height so it never tilts.
 */
using System;
using UnityEngine;

[Serializable]
public class facetoCamera : MonoBehaviour
{
    public bool face = true;
    private GameObject PL;
    public virtual void Start()
    {
        PL = GameObject.Find("PL");
    }

    public virtual void Update()
    {
        if (face) this.transform.LookAt(new Vector3(PL.transform.position.x, this.transform.position.y, PL.transform.position.z));
    }
}
