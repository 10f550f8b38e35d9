/*
 * Sets GUI.depth to 2 on each OnGUI call; lower depths draw above higher ones.
 */
using UnityEngine;

[System.Serializable]
public class Guidepth : UnityEngine.MonoBehaviour
{
	public Guidepth()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		UnityEngine.GUI.depth = 2;
	}
	
	public virtual void Main()
	{
	}
}
