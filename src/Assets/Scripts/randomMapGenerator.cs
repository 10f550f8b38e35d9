/*
 * At Start, moves the scene objects named N0, N1 and so on to random positions and spawns a random
 * number of each obj prefab at random positions. All ranges are set per index in the inspector.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
[System.Serializable]
public class randomMapGenerator : MonoBehaviour {

    public int nordNum = 20;

    public Vector4[] nordPos = new Vector4[20];

    public int nordPosY;
    public GameObject[] obj = new GameObject[10];

    public Vector4[] objPos = new Vector4[10];

    public int[] objPosY = new int[10];

    public Vector2[] objNum = new Vector2[10];

    public int[] objRotate = new int[10];
    
    
    public virtual void  Start (){
        int i = 0;
        for (; i < nordNum; i++){
            GameObject N = GameObject.Find("N" + i);
            if (N != null){
                // Each Vector4 gives the Z range in x..y and the X range in z..w, and the height
                // is the fixed nordPosY.
                N.transform.position = new Vector3(UnityEngine.Random.Range(nordPos[i].z, nordPos[i].w), nordPosY, UnityEngine.Random.Range(nordPos[i].x, nordPos[i].y));
            }
        }
        
        i = 0;
        // Spawning stops at the first empty obj slot, so no later slot is used.
        for (; i < 20 && i < obj.Length; i++){
            if (obj[i] == null){
                break;
            }
            // The float overload is used, so with objNum (2,4) a roll of 3.3 makes the loop run
            // for j = 0..3, spawning 4 copies.
            object objNum = UnityEngine.Random.Range(this.objNum[i].x, this.objNum[i].y);
            for (int j = 0; j < RuntimeServices.UnboxSingle(objNum); j++){
                GameObject Clone = (GameObject)GameObject.Instantiate(obj[i], transform.position, transform.rotation);
                Clone.transform.position = new Vector3(UnityEngine.Random.Range(objPos[i].z, objPos[i].w), objPosY[i], UnityEngine.Random.Range(objPos[i].x, objPos[i].y));
                if (objRotate[i] == 1){
                    // The int overload excludes its maximum, so the yaw falls between 0 and 179
                    // degrees.
                    Clone.transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0,180), 0);
                }
            }
        }
    }
    
    public virtual void  Update (){
    }
    public virtual void  Main (){
    }

}
