/*
 * Plays an impact: it randomizes and plays the sound, spawns the visual effect as a child, applies
 * area damage once, and destroys itself after DestroyTime seconds. Because the effect is a child,
 * it is destroyed along with this object.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class hitEffect : MonoBehaviour
{
	public int DestroyTime = 3;

	public int lightPower = 6;

	private string unitScript = "movementManager";

	public GameObject effect;

	public float effectScale = 1;

	public int dmgType;

	public float dmg;

	public float panic;

	public int expEffectArea;

	public virtual IEnumerator Start()
	{
		// A random pitch from 0.8 to 1.2 makes repeated hits sound different.
		audio.pitch = UnityEngine.Random.Range(0.8f, 1.2f);
		audio.Play();
		GameObject Clone = (GameObject)UnityEngine.Object.Instantiate(effect, transform.position, Quaternion.LookRotation(Vector3.up));
		Clone.transform.parent = transform;
		Clone.transform.localScale = new Vector3(1, 1, 1) * effectScale;
		ExpolosionDmg();
		yield return new WaitForSeconds(DestroyTime);
		Destroy(gameObject);
	}

	public virtual void Update()
	{
	}

	public virtual void ExpolosionDmg()
	{
		// The layer mask 256 is bit 8, so only colliders on layer 8 within a radius of
		// expEffectArea are found.
		Collider[] hits = Physics.OverlapSphere(transform.position, expEffectArea, 256);
		for (int i = 0; i < hits.Length; i++)
		{
			if (hits[i].tag == "RED" || hits[i].tag == "BLUE")
			{
				// Each RED or BLUE unit in range gets the same type, damage, panic and impact
				// position, whatever its distance.
				UnityRuntimeServices.Invoke(hits[i].GetComponent(unitScript), "Damage", new object[5] { dmgType, dmg, this.panic, transform.position, null }, typeof(MonoBehaviour));
			}
		}
	}
}
