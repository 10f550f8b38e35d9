/*
 * Releasing the mouse over this object hides kill and calls CREDIT with an empty string on the
 * CameraRay component that Start finds under PL.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class killBtn : MonoBehaviour
{
    public GameObject kill;
    private object CameraRaySC;
    public virtual void Start()
    {
        Transform cam = GameObject.Find("PL").transform.Find("Camera");
        CameraRaySC = cam.GetComponent("CameraRay");
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseUp()
    {
        kill.SetActive(false);
        UnityRuntimeServices.Invoke(CameraRaySC, "CREDIT", new object[] { string.Empty }, typeof(MonoBehaviour));
    }
}
