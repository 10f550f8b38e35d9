/*
 * Once Team has set the team number, touching the object named Terrain spawns th half a unit
 * higher. The team is passed to the spawned object's movementManager through teamSetNum, and then
 * this object destroys itself.
 */
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class para : MonoBehaviour {

    string MMs =  "movementManager";

    public GameObject th;
    
    public int team  = 1;
    
    
    public virtual void  Start (){
    }
    
    public virtual void  Update (){
    }
    
    public virtual void  Team ( object t  ){
        team = RuntimeServices.UnboxInt32(t);
    }
    
    public virtual void  OnTriggerEnter ( Collider other  ){
        if ( other.name == "Terrain" ){
            Debug.Log ("landing");
            GameObject Clone = (GameObject)GameObject.Instantiate(th, transform.position+(Vector3.up* 0.5f), transform.rotation);
            // Team numbers above 5 tag the spawned object RED; lower numbers leave whatever tag th
            // already carries.
            if ( team > 5 ){
                Clone.tag = "RED";
            }
            UnityScript.Lang.UnityRuntimeServices.Invoke(Clone.GetComponent(MMs), "teamSetNum", new object[]{team},typeof(MonoBehaviour));
            Object.Destroy (this.gameObject);
        }
    }
    public virtual void  Main (){
    }
}
