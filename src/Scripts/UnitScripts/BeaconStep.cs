/*
 * Sizes this child as a slab under the building: lowered 8 units, stepUP tall, and 1 unit narrower
 * than the root box collider on x and z.
 */
using UnityEngine;

[System.Serializable]
public class BeaconStep : MonoBehaviour {
	public int stepUP = 10;

	//============================
	public virtual void Start() {
		Vector3 boxSize = ( (BoxCollider)transform.root.GetComponent("BoxCollider") ).size;

		transform.localPosition = new Vector3( 0, -(10-2)/*playerBoxSize*/ , 0 );
		transform.localScale = new Vector3( ( boxSize.x - 1 ) , stepUP, ( boxSize.z - 1 )  );
	}

	//================================
	public virtual void Update() {
	}

	//以下、初期化用の関数.
	//===================
	public virtual void Main() {
	}
}
