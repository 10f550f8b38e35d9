/*
 * Draws a flat circle of a given range around the object with a LineRenderer that RngCircle adds.
 * The circle is blue or red by the root's tag and white for any other tag. Update keeps it level
 * when it is not following the root.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
[System.Serializable]
public class rngCircle : MonoBehaviour {
    public bool UnitSet = true;

    public float lineWidth = 0.5F;
    Transform ROOT;

    public Material mymaterial;
    private int vertexCount = 20;
    
    LineRenderer lineRenderer;
    
    public virtual void  Start (){
    }
    
    public virtual void  RngCircle ( object rng  ){
        ROOT = this.transform.root;
        // With UnitSet the circle moves to the root's world position; otherwise it sits at the
        // parent's origin, and Update resets its rotation every frame.
        if (UnitSet)
            this.transform.position = ROOT.transform.position;
        else
            this.transform.localPosition = Vector3.zero;
        this.transform.rotation = Quaternion.identity;
        float rngTemp = RuntimeServices.UnboxSingle(rng);
        // Points are in local space, so dividing by the X scale cancels this object's own scaling:
        // range 25 at scale 5 gives a local radius of 5.
        rngTemp/=  this.transform.localScale.x;
        // changeWidth uses the renderer stored here, so RngCircle must run before changeWidth.
        lineRenderer = (LineRenderer)this.gameObject.AddComponent("LineRenderer");
        if (lineRenderer == null){
            Debug.Log (RuntimeServices.Coerce("line null" + this.transform.root.name, typeof(string)));
        }
        else
        {
            lineRenderer.material = mymaterial;
            if (this.transform.root.tag == "BLUE"){
                lineRenderer.SetColors(Color.blue, Color.blue);
            }
            else if (this.transform.root.tag == "RED"){
                lineRenderer.SetColors(Color.red, Color.red);
            }
            else{
                lineRenderer.SetColors(Color.white, Color.white);
            }
            lineRenderer.SetWidth ( lineWidth , lineWidth  );
            // The circle uses one vertex more than it has segments so the last point, at 2π,
            // closes onto the first: 20 segments use 21 points spaced 18 degrees apart.
            lineRenderer.SetVertexCount ( vertexCount + 1 );
            lineRenderer.useWorldSpace = false;
            Vector3 pos = new Vector3(0, 0, 0);
            float theta = 0f;
            for (int i  = 0; i  < vertexCount + 1  ; i ++){
                theta = 2*Mathf.PI/vertexCount*i;
                float x  = Mathf.Cos(theta)*rngTemp;
                Vector3 localPosition  = this.transform.localPosition;
                // The height reuses this object's local Y as a local-space offset.
                pos = new Vector3(x ,  localPosition.y , Mathf.Sin(theta)*rngTemp);
                lineRenderer.SetPosition ( i , pos  );
            }
        }
    }
    
    public virtual void  Update (){
        if(!UnitSet){
            this.transform.rotation = Quaternion.identity;
        }
    }
    
    public virtual void  changeWidth ( float i  ){
        lineRenderer.SetWidth ( i , i  );
    }
    public virtual void  Main (){
    }

}
