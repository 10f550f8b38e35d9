/*
 * Snaps a cloud to a fixed height, lets it drift, and removes it after killTime seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class cloudMove : MonoBehaviour
{
	public int altitude=50;
public int killTime=60;
	private object startT;

	public virtual void Start()
	{
		startT=Time.time;
		Vector3 position = this.transform.position;
		position.y = altitude;
		this.transform.position = position;
	}

	public virtual void Update()
	{
		// The drift is 19.5 units a second sideways and 6.5 upward, in local space.
		this.transform.Translate((0.3f * Time.deltaTime * 65), (0.1f * Time.deltaTime * 65), 0);
		
		if(Time.time>(float)startT+killTime) UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
