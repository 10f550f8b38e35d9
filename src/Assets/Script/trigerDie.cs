/*
 * Attached to a spawned unit, it reports the unit's removal to the customEventManager component on
 * "SepAI" whose number SeptemberAI's CEMNUM returns. EVACUATE sends CODE with a null object
 * through SR, detaches from the parent, and destroys the object after one yield.
 */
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
        var septemberAI = GameObject.Find("SepAI").GetComponent("SeptemberAI");
        var cemName = "customEventManager" + Convert.ToString(UnityRuntimeServices.Invoke(septemberAI, "CEMNUM", new object[]{}, typeof(MonoBehaviour)));
        CEM = UnityRuntimeServices.Invoke(GameObject.Find("SepAI"), "GetComponent", new object[]{cemName}, typeof(MonoBehaviour));		
    }

    public virtual void Update()
    {
    }

    public virtual IEnumerator EVACUATE()
    {
        UnityRuntimeServices.Invoke(CEM, "SR", new object[]{CODE, null}, typeof(MonoBehaviour));
        transform.parent = null;
        yield return typeof(WaitForFixedUpdate);
        UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void ChangeCode(object i)
    {
        CODE = RuntimeServices.UnboxInt32(i);
        // -1 is mapped to 101, so the stored code is never -1.
        if (RuntimeServices.EqualityOperator(i, -1))
            CODE = 101;
    }

    public virtual void Main()
    {
    }
} // Class trigerDie
