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
        ROOT = ((Transform)(((Component)(this)).transform).root);
        if (UnitSet)
            ((Component)(this)).transform.position = ((Component)(ROOT)).transform.position;
        else
            ((Component)(this)).transform.localPosition = Vector3.zero;
        ((Component)(this)).transform.rotation = Quaternion.identity;
        float rngTemp = RuntimeServices.UnboxSingle(rng);
        rngTemp/=  ((Component)(this)).transform.localScale.x;
        lineRenderer = ((LineRenderer)((Component)this).gameObject.AddComponent("LineRenderer"));
        if (lineRenderer == (LineRenderer)null){
            Debug.Log (RuntimeServices.Coerce("line null" + ((UnityEngine.Object)(((Component)(this)).transform.root)).name, typeof(string)));
        }
        else
        {
            lineRenderer.material = mymaterial;
            if ((((Component)(((Component)(this)).transform.root)).tag) == "BLUE"){
                lineRenderer.SetColors(Color.blue, Color.blue);
            }
            else if ((((Component)(((Component)(this)).transform.root)).tag) == "RED"){
                lineRenderer.SetColors(Color.red, Color.red);
            }
            else{
                lineRenderer.SetColors(Color.white, Color.white);
            }
            lineRenderer.SetWidth ( lineWidth , lineWidth  );
            lineRenderer.SetVertexCount ( vertexCount + 1 );
            lineRenderer.useWorldSpace = false;
            Vector3 pos;
            pos = new Vector3(0, 0, 0);
            float theta;
            theta = 0f;
            Vector3 transform  = ((Component)(this)).transform.position;
            for (int i  = 0; i  < vertexCount + 1  ; i ++){
                theta = ((float)(2*Mathf.PI))/vertexCount*i;
                float x  = Mathf.Cos(theta)*rngTemp;
                Vector3 localPosition  = ((Component)(this)).transform.localPosition;
                pos = new Vector3(x ,  localPosition.y , Mathf.Sin(theta)*rngTemp);
                lineRenderer.SetPosition ( i , pos  );
            }
        }
    }
    
    public virtual void  Update (){
        if(!UnitSet){
            ((Component)(this)).transform.rotation = Quaternion.identity;
        }
    }
    
    public virtual void  changeWidth ( float i  ){
        lineRenderer.SetWidth ( i , i  );
    }
    public virtual void  Main (){
    }

}
