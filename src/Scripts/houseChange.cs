/*
 * Gives a house one of three facade materials on its default child, and, if randomChange is set, a
 * random rotation about the vertical axis.
 */
using System;
using UnityEngine;

[Serializable]
public class houseChange : MonoBehaviour
{
	public Material faceA;
	
	public Material faceB;
	
	public Material faceC;
	
	public bool randomChange;

	public virtual void Start()
	{
		float roll = UnityEngine.Random.value;
		// A roll below 0.45 gives faceA (45%), 0.45 to 0.65 gives faceB (about 20%), and anything
		// above gives faceC (about 35%).
		if (roll >= 0.45f)
		{
			if (roll <= 0.65f)
			{
				transform.Find("default").renderer.material = faceB;
			}
			else
			{
				transform.Find("default").renderer.material = faceC;
			}
		}
		else
		{
			transform.Find("default").renderer.material = faceA;
		}
		if (randomChange)
		{
			float angle = 360 * UnityEngine.Random.value;
			Vector3 euler = transform.eulerAngles;
			euler.y = angle;
			transform.eulerAngles = euler;
		}
	}

	public virtual void Update()
	{
	}
}
