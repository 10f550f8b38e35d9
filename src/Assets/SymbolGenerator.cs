/*
 * Spawns on-screen symbol objects for a target. GenerateSymbol uses tankSymbol, and
 * GenerateOtherSymbol uses otherSymbol with extra settings. Each one passes the target to the new
 * symbol's script.
 */
using UnityEngine;

[System.Serializable]
public class SymbolGenerator : MonoBehaviour {
	string USsc = "unitSymbol";
	string USsc2 = "unitSymbol_other";

	public GameObject tankSymbol;
	public GameObject otherSymbol;
	public virtual void  Start (){}
	public virtual void  Update (){}
	public virtual void  GenerateSymbol ( object TGT  ){
		GameObject TS = (GameObject)Instantiate (tankSymbol, new Vector3(0.5f, 0.5f, -20), Quaternion.identity);
		((unitSymbol)TS.GetComponent (USsc)).Target (TGT);
	}
	public virtual void  GenerateOtherSymbol ( object TGT  ,   object symbolType  ,   object alpa  ,   object above  ){
		GameObject OS = (GameObject)Instantiate (otherSymbol, new Vector3(0.5f, 0.5f, -30), Quaternion.identity);
		((unitSymbol_other)OS.GetComponent (USsc2)).Target (TGT, symbolType, alpa, above);
		// TGT must be a UnityEngine.Object for this cast. The symbol is named after its target
		// plus "_sym".
		OS.name = ((Object)TGT).name+"_sym";
	}
	public virtual void  Main (){}
}
