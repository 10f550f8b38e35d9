using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class trigerDie : MonoBehaviour
{
    object CEM;
    public int CODE = default(int);

    public virtual void Start()
    { 	
        var tmpls1 = GameObject.Find("SepAI").GetComponent("SeptemberAI");
        var tmplist = "customEventManager" + Convert.ToString(UnityRuntimeServices.Invoke(tmpls1, "CEMNUM", new object[]{}, typeof(MonoBehaviour)));
        CEM = UnityRuntimeServices.Invoke(GameObject.Find("SepAI"), "GetComponent", new object[]{tmplist}, typeof(MonoBehaviour));		
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator EVACUATE()
    {
        UnityRuntimeServices.Invoke(CEM, "SR", new object[]{CODE, null}, typeof(MonoBehaviour));
        (transform as Component).transform.parent = null;
        yield return typeof(WaitForFixedUpdate);
        UnityEngine.Object.Destroy(((Component)this).gameObject);
    }

    public virtual void ChangeCode(object i)
    {
        CODE = RuntimeServices.UnboxInt32(i);
        if (RuntimeServices.EqualityOperator(i, -1))
            CODE = 101;
    }

    public virtual void Main()
    {
    }
} // Class trigerDie
