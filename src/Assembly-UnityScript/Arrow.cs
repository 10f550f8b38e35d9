/*
 * Every frame, while the object's world height is above 40, it moves five units along its own
 * forward axis.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Arrow : MonoBehaviour
{
    public Arrow()
    {
    }

    #region Methods

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (!(transform.position.y <= 40)) transform.Translate(0, 0, 5);
    }

    public virtual void Main()
    {
    }

    #endregion
}
