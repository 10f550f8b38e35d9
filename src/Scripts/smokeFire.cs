/*
 * Fires a smoke shell at a world position when the launcher is charged and the target is in range,
 * then stays disarmed for a cooldown. Start waits one fixed update, reads a range from the
 * movementManager component's ReturnRngA and squares it, so FireS can compare it with a squared
 * distance. Update re-arms charge once coolDown seconds have passed since lastFire. FireS spawns
 * Sshell five units above this object and passes the target position to its smokeshell Fire
 * method.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public class smokeFire : MonoBehaviour
{
    private string MMs;
    private int RNG;
    private object lastFire;
    public GameObject Sshell;
    public int coolDown;
    private bool charge;
    public smokeFire()
    {
        this.MMs = "movementManager";
        this.coolDown = 60;
        this.charge = true;
    }

    public virtual IEnumerator Start()
    {
        yield return typeof(WaitForFixedUpdate);
        this.RNG = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(this.gameObject.GetComponent(this.MMs), "ReturnRngA", new object[0], typeof(MonoBehaviour)));
        // Squaring lets FireS use sqrMagnitude directly: a range of 30 becomes 900, so a target 20
        // units away (400) can be hit. Until Start reaches here RNG is 0, and nothing can fire.
        this.RNG = this.RNG * this.RNG;
        this.lastFire = Time.time;
    }

    public virtual void Update()
    {
        if (!this.charge)
        {
            // lastFire is boxed, so the sum is resolved at runtime. With lastFire 10 and coolDown
            // 60, charge returns once Time.time exceeds 70.
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.lastFire, this.coolDown), Time.time)))
            {
                this.charge = true;
            }
        }
    }

    public virtual void FireS(Vector3 pos)
    {
        if (this.charge)
        {
            var dist = (pos - this.transform.position).sqrMagnitude;
            if (dist < this.RNG)
            {
                Debug.Log("fire");
                var tgt = this.transform.InverseTransformPoint((pos + (Vector3.up * 5)) - this.transform.position).normalized;
                var ssPos = this.transform.position + Vector3.up * 5;
                var clone = (GameObject)Instantiate(this.Sshell, this.transform.position, this.transform.rotation);
                clone.transform.position = ssPos;
                UnityRuntimeServices.Invoke(clone.GetComponent("smokeshell"), "Fire", new object[] {
                            pos}, typeof(MonoBehaviour));
                this.lastFire = Time.time;
                // The launcher stays disarmed until Update sees the cooldown expire.
                this.charge = false;
            }
            else
            {
                Debug.Log("cantfire");
            }
        }
    }
}
