/*
 * Drives an artillery strike marker through three calls. ArtiSec arms it with a delay and shows it
 * as ready. ArtilleryFire detaches it and starts a countdown. Update then counts the delay down in
 * tenths and blinks the status text. Once the delay passes below zero, Update drops ten explosions
 * one second apart around the marker, after which EndFire hides it. lastTime is shared by the
 * countdown tick and the impact pacing, so each phase resets it.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Artillery : MonoBehaviour
{
    /// <summary>
    /// Captured once in Start; Update keeps turning toward this object even after ArtilleryFire
    /// clears the transform's parent.
    /// </summary>
    private object PRNT;
    private Transform artiText;
    private Transform artiTextB;
    private Transform smoke;
    private float artiSec;
    private bool firing;
    private bool IMPS;
    private int impactCount;
    public GameObject Exp;
    private bool flash = true;
    private object Pos;
    private object lastTime;
    private object lastTime2;
    private object RNG;
    public virtual void Start()
    {
        PRNT = this.transform.parent;
        artiText = this.transform.Find("artiText");
        artiTextB = this.transform.Find("artiText2");
        smoke = this.transform.Find("smoke");
        RNG = this.transform.Find("RNG");
        this.transform.LookAt(Vector3.forward + this.transform.position);
        smoke.renderer.enabled = false;
    }

    public virtual void Update()
    {
        object parentPos = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(PRNT, "transform"), "position");
        // Uses the marker's own height as the target's y, so it only turns about the vertical
        // axis.
        this.transform.LookAt(new Vector3(RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(parentPos, "x")), this.transform.position.y, RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(parentPos, "z"))));
        if (firing)
        {
            smoke.renderer.enabled = true;
            // Every 0.1 s the delay drops by one tenth: 3.0 becomes floor(30 - 1) / 10 = 2.9.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Time.time, RuntimeServices.InvokeBinaryOperator("op_Addition", lastTime, 0.1f))))
            {
                artiSec = Mathf.Floor(artiSec * 10 - 1);
                artiSec /= 10;
                lastTime = Time.time;
            }
            // Every 0.5 s the second text toggles its renderer, which makes it blink.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Time.time, RuntimeServices.InvokeBinaryOperator("op_Addition", lastTime2, 0.5f))))
            {
                if (flash)
                {
                    artiTextB.renderer.enabled = false;
                    flash = false;
                }
                else
                {
                    artiTextB.renderer.enabled = true;
                    flash = true;
                }
                lastTime2 = Time.time;
            }
            if (artiSec == 1 && !this.audio.isPlaying) this.audio.Play();
            // Below zero the countdown ends and IMPS starts the impact phase. Setting lastTime to
            // 0 means the first impact does not wait a further second after the last tick.
            if (!(artiSec < 0)) ((TextMesh)artiText.GetComponent(typeof(TextMesh))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Incoming..", artiSec), " sec"); else
            {
                IMPS = true;
                smoke.renderer.enabled = false;
                lastTime = 0;
                firing = false;
            }
        }
        // lastTime, reset in Impact, spaces impacts one second apart; the sound plays only for the
        // first nine.
        if ((IMPS && impactCount < 10) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Time.time, RuntimeServices.InvokeBinaryOperator("op_Addition", lastTime, 1))))
        {
            if (impactCount < 9) this.audio.Play();
            impactCount++;
            artiTextB.renderer.enabled = true;
            ((TextMesh)artiTextB.GetComponent(typeof(TextMesh))).text = "Incoming!";
            ((TextMesh)artiText.GetComponent(typeof(TextMesh))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(string.Empty, impactCount), " of 10");
            Impact();
            // After the tenth impact the check above stays false, so EndFire is started exactly
            // once.
            if (impactCount >= 10) StartCoroutine(EndFire());
        }
    }

    /// <summary>
    /// Clears both phase flags and looks the text children up again, so it works even if called
    /// before Start.
    /// </summary>
    public virtual void ArtiSec(object i, object pos)
    {
        IMPS = false;
        firing = false;
        artiSec = RuntimeServices.UnboxSingle(i);
        artiTextB = this.transform.Find("artiText2");
        artiText = this.transform.Find("artiText");
        ((TextMesh)artiTextB.GetComponent(typeof(TextMesh))).text = "Artillery(Ready)";
        ((TextMesh)artiText.GetComponent(typeof(TextMesh))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Delay ", artiSec), " sec");
    }

    public virtual void ArtilleryFire()
    {
        impactCount = 0;
        // Unparenting keeps the marker at its current spot while the strike plays out.
        this.transform.parent = null;
        // Both timers start now, so the first tick lands 0.1 s after firing and the first blink
        // 0.5 s after.
        lastTime = lastTime2 = Time.time;
        firing = true;
        ((TextMesh)artiTextB.GetComponent(typeof(TextMesh))).text = "Artillery(Firing)";
        ((TextMesh)artiText.GetComponent(typeof(TextMesh))).text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Incoming..", artiSec), " sec");
    }

    public virtual IEnumerator EndFire()
    {
        yield return new WaitForSeconds(1);
        // Puts the marker back under PL/Camera before deactivating it.
        this.transform.parent = GameObject.Find("PL/Camera").transform;
        this.gameObject.SetActive(false);
    }

    public virtual void Impact()
    {
        Debug.Log("Impact");
        // onUnitSphere times 40 gives a point 40 units away in a random direction. Flattening y
        // onto the marker's height leaves a horizontal distance between 0 and 40.
        object impactPos = UnityEngine.Random.onUnitSphere * 40 + this.transform.position;
        RuntimeServices.SetProperty(impactPos, "y", this.transform.position.y);
        GameObject Clone2 = (GameObject)Instantiate(Exp, (Vector3)impactPos, this.transform.rotation);
        lastTime = Time.time;
    }
}
