/*
 * Spawns the loading prefab once, on the first frame a level load is in progress; loadMaker then
 * blocks further copies.
 */
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class newMenuManage : MonoBehaviour
{
	public GameObject loading;
	private bool loadMaker ;

	
	public virtual void Start()
	{
	}
	
	
	public virtual void Update()
	{
		if(Application.isLoadingLevel && !loadMaker)
		{
			Instantiate(loading,new Vector3(0.5f,0.5f,900),transform.rotation);
			loadMaker = true;
		}
	}

}
