/*
 * Draws a sizeX by sizeZ rectangle around this object's position, using four cloned LineRenderers,
 * one per edge. Start parents four copies of lineC under this object and computes the corner
 * points of the closed loop. It then gives each line two vertices joining consecutive corners and
 * finishes with a faint white colour. changeColor recolours all four edges, and it relies on Start
 * having already filled lineChild.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class drawZoneLine : MonoBehaviour
{
    private Vector3[] linePos = new Vector3[6];
    public GameObject lineC;
    public int lineWidth = 1;
    public int sizeX;
    public int sizeZ;
    public Vector4 colorL = new Vector4(1, 1, 1, 0.3f);
    private Component[] lineChild = new Component[4];
    public virtual void Start()
    {
        // Integer halves: sizeX 11 gives 5, so an odd size comes out one unit narrower.
        int halfX = sizeX / 2;
        int halfZ = sizeZ / 2;
        Vector3 pos = this.transform.position;
        for (int i = 0; i < 4; i++)
        {
            // Clones start at this object's pose; the line positions below are world coordinates.
            GameObject Clone = (GameObject)Instantiate(lineC, this.transform.position, this.transform.rotation);
            Clone.transform.parent = this.transform;
            lineChild[i] = Clone.GetComponent("LineRenderer");
        }
        linePos[0] = new Vector3(pos.x - halfX, pos.y, pos.z - halfZ);
        linePos[1] = new Vector3(pos.x - halfX, pos.y, pos.z + halfZ);
        linePos[2] = new Vector3(pos.x + halfX, pos.y, pos.z + halfZ);
        linePos[3] = new Vector3(pos.x + halfX, pos.y, pos.z - halfZ);
        // Repeats corner 0, so edge 3 can run from linePos[3] to linePos[4] without wrapping the
        // index.
        linePos[4] = new Vector3(pos.x - halfX, pos.y, pos.z - halfZ);
        for (int o = 0; o < 4; o++)
        {
            UnityRuntimeServices.Invoke(lineChild[o], "SetWidth", new object[] { lineWidth, lineWidth }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(lineChild[o], "SetColors", new object[] { Color.white, Color.white }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(lineChild[o], "SetVertexCount", new object[] { 2 }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(lineChild[o], "SetPosition", new object[] { 0, linePos[o] }, typeof(MonoBehaviour));
            UnityRuntimeServices.Invoke(lineChild[o], "SetPosition", new object[] { 1, linePos[o + 1] }, typeof(MonoBehaviour));
        }
        // Overrides the plain white set in the loop with alpha 0.3, matching the default colorL.
        changeColor(new Color(1, 1, 1, 0.3f));
    }

    public virtual void Update()
    {
    }

    public virtual void changeColor(Color clr)
    {
        for (int i = 0; i < 4; i++) UnityRuntimeServices.Invoke(lineChild[i], "SetColors", new object[] { clr, clr }, typeof(MonoBehaviour));
    }
}
