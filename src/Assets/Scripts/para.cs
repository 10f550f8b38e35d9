using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class para : MonoBehaviour {

    string MMs =  ("movementManager");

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
        if ( (((Object)(other)).name) == "Terrain" ){
            Debug.Log ("landing");
            GameObject Clone;
	Clone = ((GameObject)GameObject.Instantiate(th, transform.position+(Vector3.up* (float)0.5), transform.rotation));
            if ( team > 5 ){
                Clone.tag = "RED";
            }
            UnityScript.Lang.UnityRuntimeServices.Invoke(Clone.GetComponent(MMs), "teamSetNum", new object[]{team},typeof(MonoBehaviour));
            Object.Destroy (((Component)(this)).gameObject);
        }
    }
    public virtual void  Main (){
    }
}
