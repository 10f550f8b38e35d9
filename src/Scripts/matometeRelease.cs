using System;
using UnityEngine;

[Serializable]
public class matometeRelease : MonoBehaviour
{
	public GameObject[] obj = new GameObject[10];

	public virtual void Start()
	{
		int i = 0;
		Component[] componentsInChildren;
		for (; i < obj.Length; i++)
		{
			if (((UnityEngine.Object)(object)obj[i]) != ((UnityEngine.Object)(object)null))
			{
				obj[i].transform.parent = null;
				obj[i].SetActive(true);
				componentsInChildren = gameObject.GetComponentsInChildren(typeof(Transform), true);
				int j = 0;
				Component[] array = componentsInChildren;
				for (int k = ((Array)(array)).Length; j < k; j++)
				{
					((Transform)(array[j])).gameObject.SetActive(true);
				}
			}
			else
			{
				break;
			}
		}
	}

	public virtual void Update()
	{
	}
}
