/*
 * At Start, draws a circle of radius rng through the rngCircle component on the child RNG. Once
 * Baria is called, it counts kill down by one each second on the timer TextMesh and destroys the
 * object when kill reaches zero.
 */
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class smokeBaria : MonoBehaviour {

    public int rng = 25;

    public int kill = 10;

    public GameObject timer;
    
    Transform rngCircle;
    
    bool bariaStart;
    
    object lastTime;
    
    
    public virtual void  Start (){
        rngCircle = this.transform.Find("RNG");
        UnityScript.Lang.UnityRuntimeServices.Invoke(rngCircle.GetComponent("rngCircle"), "RngCircle", new object[]{rng},typeof(MonoBehaviour));
        ((TextMesh)timer.GetComponent(typeof(TextMesh))).text = kill.ToString();
    }
    
    public virtual void  Update (){
        if (bariaStart){
            // The counter ticks at most once per frame, and only after more than a second has
            // passed since the last tick. A 2.5-second stall therefore still removes just one.
            if ((RuntimeServices.UnboxSingle(lastTime) + 1) < Time.time){
                lastTime = Time.time;
                if (kill > 0)
                    kill --;
                if (kill == 0)
                    Destroy (this.gameObject);
            }
            ((TextMesh)timer.GetComponent(typeof(TextMesh))).text = kill.ToString();
        }
    }
    
    public virtual void  Baria (){
        Debug.Log ("baria start");
        bariaStart = true;
        lastTime = Time.time;
    }
    public virtual void  Main (){
    }

}
