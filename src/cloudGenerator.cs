/*
 * While cloudSPAM is set, spawns three clouds at intervals, one near each of three spawn markers.
 */
using System;
using UnityEngine;

[Serializable]
public class cloudGenerator : MonoBehaviour
{
	public bool cloudSPAM;
	
	public GameObject cloud;
	
	public GameObject cloudSpam1;
	public GameObject cloudSpam2;
	public GameObject cloudSpam3;
	
	public int intervalTime=5;
	
	public int posRandom=50;
	
	public int altitude=50;
	
	private object lastSpam;

	public virtual void Start()
	{
		// Backdating by one interval makes the first spawn happen on the first frame after Start.
		lastSpam = Time.time-intervalTime;

	}

	public virtual void Update()
	{
		if (cloudSPAM&&Time.time > (float) lastSpam + intervalTime)
		{
			SpamCloud();
// Resetting to the current time spaces the spawns intervalTime seconds apart.
lastSpam = Time.time;
		}
	}

	public virtual void SpamCloud()
	{
		// Each cloud appears at a random point within posRandom units of its marker and takes the
		// marker's rotation.
		Vector3 hadai = cloudSpam1.transform.position + UnityEngine.Random.insideUnitSphere * posRandom;
		GameObject clone = (GameObject) UnityEngine.Object.Instantiate(cloud, hadai, cloudSpam1.transform.rotation);
		hadai=cloudSpam2.transform.position + UnityEngine.Random.insideUnitSphere * posRandom;
		clone = (GameObject) UnityEngine.Object.Instantiate(cloud, hadai, cloudSpam2.transform.rotation);
		hadai=cloudSpam3.transform.position + UnityEngine.Random.insideUnitSphere * posRandom;
		clone = (GameObject) UnityEngine.Object.Instantiate(cloud, hadai, cloudSpam3.transform.rotation);
	}

	public virtual void Main()
	{
	}
}
