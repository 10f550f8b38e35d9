/*
 * Moves this object forward at a fixed rate and, when it touches its beacon, drops a paratrooper
 * prefab below itself. The drop point comes from Start when initialPara is set, or later from
 * Para. Both level the point to the current height, turn toward it and detach the beacon. Team
 * should run before the beacon is reached, because it decides the symbol, the texture and which
 * prefab drops.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class AB : MonoBehaviour
{
    public int spd = 3;
    public Vector3 paraPos;
    public GameObject beacon;
    public GameObject para;
    public int team = 1;
    public Transform body;
    public Texture2D tex;
    public bool initialPara;
    public float acDrop = 0.07f;
    public GameObject para2;
    public virtual void Start()
    {
        if (initialPara)
        {
            // Levelling the target to this object's height keeps LookAt from pitching it, so
            // forward movement stays horizontal.
            paraPos.y = this.transform.position.y;
            this.transform.LookAt(paraPos);
            beacon.transform.position = paraPos;
            // Detaching leaves the beacon fixed at the drop point instead of carrying it along
            // with this object.
            beacon.transform.parent = null;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void FixedUpdate()
    {
        // Translate works in local space, so each fixed step moves spd units along the current
        // facing.
        this.transform.Translate(0, 0, spd);
    }

    public virtual void Team(object t)
    {
        team = RuntimeServices.UnboxInt32(t);
        // Teams up to 5 get symbol 4; higher teams get symbol 2 and the alternate texture tex.
        if (team < 6)
        {
            UnityRuntimeServices.Invoke(GameObject.Find("PL/Camera").GetComponent("SymbolGenerator"), "GenerateOtherSymbol", new object[] { gameObject, 4, 0.7f, 5 }, typeof(MonoBehaviour));
        }
        else
        {
            UnityRuntimeServices.Invoke(GameObject.Find("PL/Camera").GetComponent("SymbolGenerator"), "GenerateOtherSymbol", new object[] { gameObject, 2, 0.7f, 5 }, typeof(MonoBehaviour));
            body.renderer.material.mainTexture = tex;
        }
    }

    public virtual IEnumerator OnTriggerEnter(Collider other)
    {
        if (other.gameObject == beacon)
        {
            Debug.Log("hit beacon");
            Destroy(beacon);
            GameObject dropPara = null;
            // Teams above 5 always drop para. Other teams drop para2 with probability acDrop, so
            // 0.07 gives about one in fourteen.
            if (team > 5)
            {
                dropPara = this.para;
            }
            else if (UnityEngine.Random.value < acDrop)
            {
                dropPara = para2;
            }
            else
            {
                dropPara = this.para;
            }
            GameObject Clone2 = (GameObject)Instantiate(dropPara, this.transform.position + Vector3.down * 10, this.transform.rotation);
            if (team > 5) UnityRuntimeServices.Invoke(GameObject.Find("POP").GetComponent("POP"), "POPtext", new object[] { "敵空挺の降下！ ", 2 }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(Clone2.GetComponent("para"), "Team", new object[] { team }, typeof(MonoBehaviour));
            // The object stays alive for eight seconds after the drop before it destroys itself.
            yield return new WaitForSeconds(8);
            Destroy(this.gameObject);
        }
    }

    public virtual void Para(object paraPos)
    {
        // Same steps as in Start, but the target arrives at runtime instead of from the paraPos
        // field.
        RuntimeServices.SetProperty(paraPos, "y", this.transform.position.y);
        UnityRuntimeServices.Invoke(this.transform, "LookAt", new object[] { paraPos }, typeof(MonoBehaviour));
        beacon.transform.position = (Vector3)paraPos;
        beacon.transform.parent = null;
    }
}
