/*
 * Flies a shell toward a target and turns it into a smoke barrier. Fire stores the target, aims at
 * a point five units above it and sets fired, so that Update moves the shell forward and steers it
 * toward tgtPos. After 15 seconds, or sooner when it hits an object named Terrain, it spawns
 * smokeBaria, calls that object's Baria and destroys the shell.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class smokeshell : MonoBehaviour
{
    public float spd;
    public float hormingRotateSpd;
    public GameObject smokeBaria;
    private Vector3 tgtPos;
    private bool fired;
    public smokeshell()
    {
        this.spd = 1;
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (this.fired)
        {
            // Movement is scaled so that spd is a distance per frame at 60 fps: spd 1 gives 60
            // units per second at any frame rate.
            this.transform.Translate(0, 0, this.spd * Time.deltaTime * 60);
            // The turn uses the same 60 fps scaling. A hormingRotateSpd that makes the factor
            // reach 1 snaps the shell straight at tgtPos each frame.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(tgtPos - this.transform.position), (hormingRotateSpd * Time.deltaTime) * 60);
        }
    }

    public virtual IEnumerator Fire(object pos)
    {
        this.tgtPos = (Vector3)pos;
        this.transform.LookAt(this.tgtPos + (Vector3.up * 5));
        this.fired = true;
        yield return new WaitForSeconds(15);
        var Clone = (GameObject)Instantiate(this.smokeBaria, this.transform.position, this.transform.rotation);
        // The barrier is set upright instead of inheriting the shell's flight orientation.
        Clone.transform.rotation = Quaternion.Euler(0, 0, 0);
        UnityRuntimeServices.Invoke(Clone.GetComponent("smokeBaria"), "Baria", new object[0], typeof(MonoBehaviour));
        Destroy(this.gameObject);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.name == "Terrain")
        {
            Debug.Log("groundHit");
            // Clearing fired stops Update from moving the shell for the remaining frame before the
            // destroy takes effect.
            this.fired = false;
            var Clone = (GameObject)Instantiate(this.smokeBaria, this.transform.position, this.transform.rotation);
            Clone.transform.rotation = Quaternion.Euler(0, 0, 0);
            UnityRuntimeServices.Invoke(Clone.GetComponent("smokeBaria"), "Baria", new object[0], typeof(MonoBehaviour));
            Destroy(this.gameObject);
        }
    }
}
