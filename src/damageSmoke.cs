/*
 * Keeps a smoke particle system idle until SmokeChange sets its size and lifetime from a value,
 * where lower values give heavier smoke.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class damageSmoke : MonoBehaviour
{
	private object PSS;

	public IEnumerator Start()
{
// Until this short wait ends, PSS is null and SmokeChange only logs a message.
yield return new WaitForSeconds(0.1f);
PSS = GetComponent("ParticleSystem");

			UnityRuntimeServices.Invoke(PSS, "Clear", new object[] {
			}, typeof(MonoBehaviour));

			UnityRuntimeServices.Invoke(PSS, "Pause", new object[] {
			}, typeof(MonoBehaviour));


}

	public virtual void Update()
	{
	}

	public virtual void SmokeChange(float i)
	{
		if (!RuntimeServices.EqualityOperator(PSS, null))
		{
// Play runs before the bands are checked, including for the band that pauses again.
UnityRuntimeServices.Invoke(PSS, "Play", new object[] {
			}, typeof(MonoBehaviour));

		// For example, 0.3 fails the first test and gives size 6 and lifetime 4. A value of 0.66
		// or above clears and pauses the smoke again.
		if (i < 0.2f )
		{
RuntimeServices.SetProperty(PSS, "startSize", 12);
	RuntimeServices.SetProperty(PSS, "startLifetime", 8);
		}

else if (i < 0.4f )
{
RuntimeServices.SetProperty(PSS, "startSize", 6);
	RuntimeServices.SetProperty(PSS, "startLifetime", 4);

}

else if (i < 0.66f )
{
RuntimeServices.SetProperty(PSS, "startSize", 3);
	RuntimeServices.SetProperty(PSS, "startLifetime", 2);

}

else
{
UnityRuntimeServices.Invoke(PSS, "Clear", new object[] {
			}, typeof(MonoBehaviour));

			UnityRuntimeServices.Invoke(PSS, "Pause", new object[] {
			}, typeof(MonoBehaviour));

}
		}
		else
{
Debug.Log("PSS in damage smoke is null");
		}
	}

	public virtual void Main()
	{
	}
}
