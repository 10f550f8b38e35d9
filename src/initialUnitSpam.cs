/*
 * Spawns the starting BLUE units in a row, then destroys itself. spamUnit fills up to ten slots in
 * order: the first inf slots take unitType[0], the next lt slots take unitType[1], and so on
 * through unitType[4]. Each spawned unit receives the given team through its movementManager.
 */
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class initialUnitSpam : MonoBehaviour
{
    private string  MMs = "movementManager";
    public GameObject[]  unitType = new GameObject[5];

    public virtual void Start()
    {
	
    }
	
    public virtual void Update()
    {	
    }
			
	
    public virtual void spamUnit(object team, object inf, object lt, object mt, object ht, object at) 
    {
	GameObject unit;
	GameObject prefab;
	int infNum = System.Convert.ToInt32(inf);
	int ltNum = System.Convert.ToInt32(lt);
	int mtNum = System.Convert.ToInt32(mt);
	int htNum = System.Convert.ToInt32(ht);
	int atNum = System.Convert.ToInt32(at);
	
	// Example: inf=2, lt=1 and the rest 0 put unitType[0] in slots 0 and 1 and unitType[1] in slot
	// 2, and leave slots 3 to 9 empty; counts summing past ten are cut at ten.
	for(var i = 0; i < 10; i++){
	  if(i < infNum){
	   prefab = unitType[0];
	  }
	  else if(i < infNum + ltNum){
	   prefab = unitType[1];
	  }
	  else if(i < infNum + ltNum + mtNum){
	   prefab = unitType[2];
	  }
	  else if(i < infNum + ltNum + mtNum + htNum){
	   prefab = unitType[3];
	  }
	  else if(i < infNum + ltNum + mtNum + htNum + atNum){
	   prefab = unitType[4];
	  }
	  else {
	   prefab = null;
	  }

	  if(prefab != null){
	   // Each slot sits 20 units further right and half a unit above this object, so any empty
	   // slots fall only at the end of the row.
	   unit = (GameObject)Instantiate(prefab,transform.position + (Vector3.up * 0.5f) + (Vector3.right * 20 * i),transform.rotation);
   	   unit.tag = "BLUE";
	   ((movementManager)unit.GetComponent(MMs)).teamSetNum(team);
	  }
	 }  
    
	Destroy(gameObject);
    }
    

}
