/*
 * Logs the time roughly once a second and the name of each collider staying inside this trigger,
 * and SCAN logs every collider within 50 units.
 */
using UnityEngine;

[System.Serializable]
public class SpTriger : MonoBehaviour {
	
	private float lastTime;
	
	// Use this for initialization
	public void Start () {
		lastTime = Time.time;
	}
	
	// Update is called once per frame
	public void Update () {
		// Fires once more than a second has passed since the last log.
		if(lastTime + 1 < Time.time){
			Debug.Log(Time.time);
			lastTime = Time.time;
		}
	}
	
	public void OnTriggerStay(Collider other){
		Debug.Log(other.name);
	}
	
	public void OnTriggerEnter(Collider other){
	}

	public void SCAN(){
		Collider[] collider = Physics.OverlapSphere(transform.position,50);
		for (int i = 0; i < collider.Length; i++){
			Debug.Log(collider[i].name);
		}
	}
}
