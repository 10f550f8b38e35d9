/*
 * Detaches and activates the objects listed in obj, then activates everything under this object.
 */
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
			// The list ends at its first empty slot; any entries after a null are never released.
			if (obj[i] != null)
			{
				obj[i].transform.parent = null;
				obj[i].SetActive(true);
				// Passing true includes inactive children, so the whole hierarchy is switched on
				// each time an entry is released.
				componentsInChildren = gameObject.GetComponentsInChildren(typeof(Transform), true);
				int j = 0;
				for (int k = componentsInChildren.Length; j < k; j++)
				{
					componentsInChildren[j].gameObject.SetActive(true);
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
