/*
 * Shows thtObj while the mouse pointer is over this object's collider and hides it again when the
 * pointer leaves.
 */
using System;
using UnityEngine;

[Serializable]
public class bikkuriInfo : MonoBehaviour
{
    public string txt;
    public GameObject thtObj;
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseEnter()
    {
        thtObj.SetActive(true);
    }

    public virtual void OnMouseExit()
    {
        thtObj.SetActive(false);
    }
}
