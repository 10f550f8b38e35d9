/*
 * Drives an enemy-side wave spawner and a few global keys. Each Update returns to scene 0 on
 * Escape, creates the loading object once while a level is loading, and calls SpamUnit every
 * spamRate seconds until maxSpam units have been made. Holding P and O spawns cheatUnit once and
 * shows a message through EventManager.
 */
using UnityEngine;

[System.Serializable]
public class SeptemberAI : MonoBehaviour {
	public bool spam = true;
	public int maxSpam;
	public GameObject unit1;
	public GameObject unit2;
	/// <summary>
	/// Counting starts at 100, so the limit test against 100 + maxSpam allows exactly maxSpam
	/// spawns.
	/// </summary>
	private int unitNum = 100;
	public GameObject spamBox1;

	public float spamRate=5;
	private object lastSpam;
	
	public int CEMnum = 100;
	
	public GameObject loading;
	private bool loadMaker;
	
	public GameObject cheatUnit;
	public int cheatUnitPosY;
	private bool cheated;
	public virtual void  Start (){
		lastSpam = Time.time;

	}
	public virtual void  Update (){
		if(Input.GetKeyUp ("escape")) Application.LoadLevel (0);
		
		if (Application.isLoadingLevel && !loadMaker) {
			Instantiate(loading, new Vector3(0.5f, 0.5f, 900), transform.rotation);
			loadMaker = true;
		}
		// Example: maxSpam = 3 gives spawns at unitNum 100, 101 and 102; at 103 spawning stops.
		// lastSpam holds a boxed float, so it is cast back here.
		if (Time.time > (float)lastSpam + spamRate && spam && unitNum < 100 + maxSpam ) {
			SpamUnit();
			unitNum += 1;
			lastSpam = Time.time;
		}
		
		// cheated latches after the first trigger, so holding the keys over many frames spawns
		// only one cheatUnit.
		if(Input.GetKey("p") && Input.GetKey("o") && cheatUnit != null && cheated == false){
			Debug.Log ("cheat");
			cheated = true;
			StartCoroutine(((EventManager)transform.GetComponent("EventManager")).OnlyMsg("出会った敵を全てペースト状にしてやろう！", 5,  10));
			Instantiate (cheatUnit, new Vector3 (500, cheatUnitPosY, 50), transform.rotation);
		}
	}
	public virtual void  SpamUnit (){
		// Either prefab is picked with even odds, and both get the RED tag.
		if (Random.value < .5) {
			var Unit = (GameObject)Instantiate (unit1, spamBox1.transform.position, spamBox1.transform.rotation);
			Unit.tag = "RED";
		} else {
			var Unit2 = (GameObject)Instantiate (unit2, spamBox1.transform.position, spamBox1.transform.rotation);
			Unit2.tag = "RED";
		}
	}
	public virtual int  CEMNUM (){
		return CEMnum;
	}
	public virtual void  Main (){}
}
