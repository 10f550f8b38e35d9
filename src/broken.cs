/*
 * Turns an object into its wrecked form: it swaps in a broken material, throws any assigned
 * turrets upward, and then strips their physics so the pieces settle.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class broken : MonoBehaviour
{
	public Material brokeTex;
	public Transform mate;
	public Transform mate2;
	public GameObject turret;
	public GameObject turret2;

	public IEnumerator Start()
{
if (mate != null)
		{
mate.renderer.material=brokeTex;
		}

		if (mate2 != null)
		{
mate2.renderer.material=brokeTex;
		}

		if (turret != null)
		{
// Range with int bounds returns -1, 0 or 1, so each sideways force is -200, 0 or 200, with 400
// upward.
turret.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-1, 2), 2, UnityEngine.Random.Range(-1, 2))* 200);
yield return new WaitForSeconds(5);
UnityEngine.Object.Destroy(turret.GetComponent("Rigidbody"));
UnityEngine.Object.Destroy(turret.GetComponent("SphereCollider"));
		}

		if (turret2 != null)
		{
turret2.rigidbody.AddForce(new Vector3(UnityEngine.Random.Range(-1, 2), 2, UnityEngine.Random.Range(-1, 2))* 200);
// The waits run one after the other, so with both turrets set the final collider removal comes
// after about ten seconds.
yield return new WaitForSeconds(5);
UnityEngine.Object.Destroy(turret2.GetComponent("Rigidbody"));
UnityEngine.Object.Destroy(turret2.GetComponent("SphereCollider"));
		}

UnityEngine.Object.Destroy(gameObject.GetComponent("SphereCollider"));
}

public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
