/*
 * A muzzle flash light whose intensity drops every frame; the object is destroyed killSec seconds
 * after it starts.
 */
using System;
using UnityEngine;

[Serializable]
public class gunfireEffect : MonoBehaviour
{
	public int lightPower = 6;

	public float killSec = 2;

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new WaitForSeconds(killSec);
		Destroy(gameObject);
	}

	public virtual void Update()
	{
		light.intensity = lightPower;
		// The cast truncates, so 6 - 0.1 becomes 5 and the intensity drops one whole unit per
		// frame.
		lightPower = (int)(lightPower - 0.1f);
	}
}
