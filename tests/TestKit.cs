using UnityEngine;
using UnityScript.Lang;

// What several test classes do alike: a late-bound call as the scripts make it, a key pressed and let go, a flat distance.
static class TestKit
{
    public static object Call(object target, string name, params object[] args)
    {
        return UnityRuntimeServices.Invoke(target, name, args, typeof(MonoBehaviour));
    }

    /// <summary>
    /// The key is down for exactly one step and up on the next, so scripts see one press.
    /// </summary>
    public static void Press(string key) { Input.SetKey(key, true); Host.Step(); Input.SetKey(key, false); Host.Step(); }

    public static float Flat(Vector3 a, Vector3 b) { return new Vector2(a.x - b.x, a.z - b.z).magnitude; }
}
