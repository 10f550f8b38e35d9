/*
 * Counts calls to AD and activates tgt on the third call and on every call after it.
 */
using UnityEngine;
using UnityEngine.Assertions;


public class SC : MonoBehaviour {

	private int sc;

    public GameObject tgt;

	public void Start () {
    }

	public void Update () {
 
	}

	public void AD(){
		sc+=1;
		if(sc>2)tgt.SetActive(true);
	}
}
