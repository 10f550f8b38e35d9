/*
 * Spins its object about the Y axis at 30 degrees per second, whatever the frame rate.
 */
using UnityEngine;
[System.Serializable]
public class selectMarkRotate : MonoBehaviour {
    
    public virtual void  Start (){
    }
    
    public virtual void  Update (){
        this.transform.Rotate ( 0 , 30*Time.deltaTime , 0 );
    }
    public virtual void  Main (){
    }

}
