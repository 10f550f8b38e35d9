/*
 * Moves the object backward each frame. When a downward ray hits something, it draws the hit and
 * its reflection and turns cube toward a point built from them.
 */
using UnityEngine;

[System.Serializable]
public class testRay : MonoBehaviour {

	public GameObject cube;
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		transform.Translate(0,0,-0.1f);

		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.TransformDirection (Vector3.down), out hit)) {
			Vector3 direction = hit.point - transform.position;
			Vector3 newDirection = Vector3.Reflect(direction, hit.normal);
			
			Debug.DrawLine(transform.position, hit.point, Color.red);
			Debug.DrawRay (hit.point, newDirection, Color.green);
			
			Vector3 point = hit.point - newDirection;
			
			// Swaps y and z and negates the new z before aiming.
			cube.transform.LookAt(new Vector3(point.x, point.z, -point.y));
		}
	}
}
