/// <summary>
/// Start and Update are both empty, so this behaviour does nothing.
/// </summary>
[System.Serializable]
public class changematerial : UnityEngine.MonoBehaviour
{
public virtual void Start ()
{
}

public virtual void Update ()
{
}
}
