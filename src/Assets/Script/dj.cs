/*
 * Sets the attached GUITexture's 362×512 pixel inset relative to the screen centre once, at start.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class dj : MonoBehaviour
{
    public dj() {}
    public virtual void Start()
    {
        guiTexture.pixelInset = new Rect(Screen.width / 2 - 280, -Screen.height / 2 - 50, 362, 512);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
} // Class dj
