/*
 * Scatters prefab copies once at Start: num copies of obj renamed to objName, plus num2 of obj2
 * and num3 of obj3 when those are given. Each copy lands at a random x and z between 0 and rng, at
 * height altitude.
 */
using UnityEngine;

public class reactorDestribute : MonoBehaviour 
{
	public int rng;
	public int num;
	public GameObject obj;
	public string objName;
	public int altitude;
	public int num2;
	public GameObject obj2;
	public int num3;
	public GameObject obj3;
	public reactorDestribute () 
	{
		this.rng = 800;
		this.num = 5;
		this.objName = "reactor";
		this.altitude = 2;
		this.num2 = 5;
		this.num3 = 5;
	}
	
	public virtual void Start() 
	{
		int i = 0;
		GameObject clone;
		while ((i < num)) 
		{
			// Integer Range excludes its maximum, so with rng 800 the coordinates run from 0 to
			// 799.
			clone = ((GameObject)(Instantiate(obj, new Vector3(UnityEngine.Random.Range(0, rng), altitude, UnityEngine.Random.Range(0, rng)), transform.rotation)));
			clone.name = objName;
			++i;
		}
		if ((obj2 != null)) 
		{
			i = 0;
			while ((i < num2)) 
			{
				clone = ((GameObject)(Instantiate(obj2, new Vector3(UnityEngine.Random.Range(0, rng), altitude, UnityEngine.Random.Range(0, rng)), transform.rotation)));
				// Extra objects get a random yaw from -45 to 44 degrees.
				clone.transform.Rotate(0, UnityEngine.Random.Range(-45, 45), 0);
				++i;
			}
		}
		if ((obj3 != null)) 
		{
			i = 0;
			while ((i < num3)) 
			{
				clone = ((GameObject)(Instantiate(obj3, new Vector3(UnityEngine.Random.Range(0, rng), altitude, UnityEngine.Random.Range(0, rng)), transform.rotation)));
				clone.transform.Rotate(0, UnityEngine.Random.Range(-45, 45), 0);
				++i;
			}
		}
	}
	
	public virtual void Update() 
	{
	}
}
