using UnityEngine;

[System.Serializable]
public class testMove : MonoBehaviour {
	
	public float spd = 1;

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {
		// Moves spd local units along z every frame, so speed per second follows frame rate.
		transform.Translate(0,0,spd);
	}
}
