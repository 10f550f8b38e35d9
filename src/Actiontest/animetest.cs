using UnityEngine;

public class animetest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs a legacy Animation component with a clip named "run" on this object.
		animation.Play("run");
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}
}
