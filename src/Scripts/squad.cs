/*
 * Sets up a squad member's idle and run animations and, for a RED parent, gives both mates the
 * mateT_B texture. PlayAnime plays a named clip, and StartFire passes a target and a second value
 * to the turret's Turrt_Squad component.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class squad : MonoBehaviour
{
    public Transform turret;
    public AnimationClip idle;
    public AnimationClip run;
    public Transform mate;
    public Transform mate2;
    public Texture2D mateT_A;
    public Texture2D mateT_B;
    private Boolean initial;
    public squad()
    {
    }

    public virtual void Start()
    {
        this.animation.AddClip(this.idle, "idle");
        this.animation.AddClip(this.run, "run");
        this.animation.Play("idle");
        // This assumes the object has a parent. A root object would throw here.
        if (this.transform.parent.tag == "RED")
        {
            if (mate != null)
            {
                mate.renderer.material.mainTexture = mateT_B;
            }
            if (mate2 != null)
            {
                mate2.renderer.material.mainTexture = mateT_B;
            }
        }
    }

    public virtual void Update()
    {
        Quaternion.Slerp(this.transform.rotation, this.transform.parent.rotation, 1);
    }

    public virtual void PlayAnime(string i)
    {
        // The clips are added here only once, so PlayAnime also works when it runs before Start
        // has added them.
        if (!this.initial)
        {
            this.animation.AddClip(this.idle, "idle");
            this.animation.AddClip(this.run, "run");
            this.initial = true;
        }
        this.animation.Play(i);
    }

    public virtual void StartFire(object TGT, object s)
    {
        UnityRuntimeServices.Invoke(this.turret.GetComponent("Turrt_Squad"), "StartFire", new object[] {
                    TGT,
                    s}, typeof(MonoBehaviour));
    }
}
