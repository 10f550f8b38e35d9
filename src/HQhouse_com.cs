/*
 * Lets the BLUE-tagged HQ open its command pad when clicked, and respawns units on request. Any
 * other tag leaves redt true, so clicks on that HQ are ignored. Start renames the object after one
 * second, and reSpawn waits five seconds, then clones respawnUnit[code] offset by (15,0,15) from
 * the HQ and assigns it the given team.
 */
using System.Collections;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class HQhouse_com : MonoBehaviour
{
    public GameObject comPad;
    private Component comPadSC;
	public string changeName = "HQ";
    public GameObject[] respawnUnit = new GameObject[5];
    private bool redt = true;
	
	
    public virtual IEnumerator Start()
    {
	if (gameObject.transform.tag == "BLUE") {
	    redt = false;
	}
	
	if(!redt)
	{
	    // Fetched only for BLUE, which matches the single use in OnMouseUpAsButton behind the same
	    // check.
	    comPadSC = comPad.GetComponent("HQcomPad");
	}
	yield return new WaitForSeconds(1);
	name = changeName;
    }
	
	
    public virtual void Update()
    {	
    }
			
    public virtual void OnMouseUpAsButton()
    {
	if(!redt)
	{
	    ((movementManager)gameObject.GetComponent("movementManager")).ForcedHalt();
	    ((movementManager)gameObject.GetComponent("movementManager")).DeSelected();
	    comPad.SetActive(true);
	    ((HQcomPad)comPadSC).AskRnum();
	}
    }

    public virtual IEnumerator reSpawn(object code, int team)
    {
	yield return new WaitForSeconds(5);
	GameObject Clone = (GameObject)Instantiate(respawnUnit[System.Convert.ToInt32(code)], transform.position + new Vector3(15,0,15), transform.rotation); 
	((movementManager)Clone.GetComponent("movementManager")).teamSetNum(team);
    }

}
