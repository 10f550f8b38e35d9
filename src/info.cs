/*
 * Start detaches bf and fills the title and setu texts from titleTxt and setuTxt. Releasing the
 * mouse over this object shows bf. When hu is set, it also passes setuTxt2 to CREDIT on the
 * CameraRay component under PL/Camera.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class info : MonoBehaviour
{
    public string titleTxt;
    public string setuTxt;
    public string setuTxt2;
    public GameObject bf;
    public GameObject title;
    public GameObject setu;
    public GameObject titleS;
    public GameObject tgt;
    public GameObject activeObj;
    public bool hu;
    private object CameraRaySC;
    public virtual void Start()
    {
        // Detached first, so the position set next is in world space and independent of this
        // object.
        bf.transform.parent = null;
        bf.transform.position = new Vector3(0.5f, 0.5f, 30);
        title.guiText.text = titleTxt;
        setu.guiText.text = setuTxt;
        ((TextMesh)titleS.GetComponent(typeof(TextMesh))).text = titleTxt;
        Transform cam = GameObject.Find("PL").transform.Find("Camera");
        CameraRaySC = cam.GetComponent("CameraRay");
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseUp()
    {
        Debug.Log("teamleader");
        bf.SetActive(true);
        if (hu) UnityRuntimeServices.Invoke(CameraRaySC, "CREDIT", new object[] { setuTxt2 }, typeof(MonoBehaviour));
    }
}
