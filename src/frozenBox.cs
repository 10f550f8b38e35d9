/*
 * Holds frozen objects as children and frees them on Release. Start records every child except the
 * one named SepAI into Fobj in order, and keeps SepAI apart. Release detaches SepAI and each
 * recorded child to the scene root and activates them.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class frozenBox : MonoBehaviour
{
    private GameObject[]  Fobj = new GameObject[100];
    private GameObject  sepai;

    public virtual void Start()
    { 
	var i = 0;
    	foreach (Transform child in transform)
	{
            if(child.name != "SepAI"){
	    Fobj[i] = child.gameObject;
	    i++;
	    }else{
	    sepai = child.gameObject;
	    }
        }  
	
    }
	
    public virtual void Update()
    {	
    }
			

    public virtual void Release()
    {
	var i =0;
	sepai.transform.parent = null;
	sepai.SetActive(true);
	
	for(i=0; i < Fobj.Length; i++){
	  if(Fobj[i] != null){
	    Fobj[i].transform.parent = null;
	    Fobj[i].SetActive(true);

	    // Includes this object itself, and runs again for each released child.
	    var allChildren = gameObject.GetComponentsInChildren(typeof(Transform));
	    foreach (var child in allChildren) {
    		((Transform)(child)).gameObject.SetActive(true);
	    }
	  }
	}
    }    	
}
