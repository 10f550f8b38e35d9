/*
 * Start loads fireSnd1 into the attached AudioSource so that PlaySE can play it; an AudioSource
 * must be present.
 */
using UnityEngine;
[System.Serializable]
public class playSE : MonoBehaviour {

    public AudioClip fireSnd1;
    
    
    public virtual void  Start (){
        ((AudioSource)this.GetComponent(typeof(AudioSource))).clip = fireSnd1;
    }
    
    public virtual void  Update (){
    }
    
    public virtual void  PlaySE (){
        ((AudioSource)this.GetComponent(typeof(AudioSource))).Play ();
    }
    public virtual void  Main (){
    }
}
