using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class dj : MonoBehaviour
{
    public dj() {}
    public virtual void Start()
    {
        (guiTexture as Component).guiTexture.pixelInset = new Rect((float)(Screen.width / 2 - 280), (float)(-Screen.height / 2 - 50), (float)(362), (float)(512));
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
} // Class dj
