/*
 * Falling bomb that gets a random sideways push and explodes on touching Terrain.
 */
using UnityEngine;

[System.Serializable]
public class bomb : MonoBehaviour
{
	public GameObject  exp ;
	public int posRandom ;


	public bomb ()
	{
		posRandom = 5;
	}

	public  virtual void Start ()
	{
	// Integer Range excludes its max, so the +1 gives -5 to 5 at the default, times 200.
	rigidbody.AddForce(new Vector3(Random.Range(-posRandom, posRandom + 1), 0, 0)*200);

	}
	
	public  virtual void Update ()
	{
	}

	public  virtual void OnTriggerEnter ( Collider other )
	{
		if(other.name=="Terrain"){
		Debug.Log("landing");
			GameObject onCont  = (GameObject) Instantiate( exp , transform.position + Vector3.up*0.5f , transform.rotation );
			Destroy(gameObject);
		}
	}
}
