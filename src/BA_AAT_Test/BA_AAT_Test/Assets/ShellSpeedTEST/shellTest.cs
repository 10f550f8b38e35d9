/*
 * Moves the object along its local z axis by spd units every frame.
 */
using UnityEngine;

[System.Serializable]
public class shellTest : MonoBehaviour {

	public int spd = 10;
	
	public void Start () {
	}
	
	public void Update () {
		transform.Translate(0,0,spd);
	}
}
