/*
 * Each test runs game scripts through the host's frame loop and checks one runtime rule they rely
 * on: a late-bound call whose IEnumerator result runs as a coroutine, an int passed as a float, a
 * property set on a boxed Vector3, and a destroyed object counting as null. Tests run one at a
 * time, and each starts from a reset host.
 */
using UnityEngine;
using UnityScript.Lang;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The runtime rules the jobs rest on, through the scripts that use them.
public class RuntimeRulesTests
{
    public RuntimeRulesTests() { Host.Reset(); }

    /// <summary>
    /// Registered as a prefab, so each copy is named "smokeBaria(Clone)" and carries its RNG ring
    /// and timer text.
    /// </summary>
    static GameObject SmokeBariaPrefab()
    {
        var baria = new GameObject("smokeBaria");
        var sc = baria.AddComponent<smokeBaria>();
        new GameObject("RNG").AddComponent<rngCircle>().transform.parent = baria.transform;
        sc.timer = new GameObject("timer", typeof(TextMesh));
        sc.timer.transform.parent = baria.transform;
        return Host.Prefab(baria);
    }

    [Fact]
    public void LateBoundIEnumeratorRunsAsCoroutine()
    {
        var shell = new GameObject("Sshell").AddComponent<smokeshell>();
        shell.smokeBaria = SmokeBariaPrefab();
        shell.spd = 0;
        Host.Step();
        UnityRuntimeServices.Invoke(shell, "Fire", new object[] { new Vector3(0, 0, 100) }, typeof(MonoBehaviour));
        // At 14 s Fire is still waiting. By 15.5 s it has spawned the baria and removed the shell,
        // so its steps spanned many frames.
        Host.Run(14);
        Assert.True(shell != null);
        Assert.Null(GameObject.Find("smokeBaria(Clone)"));
        Host.Run(1.5f);
        Assert.True(shell == null);
        GameObject baria = GameObject.Find("smokeBaria(Clone)");
        Assert.NotNull(baria);
        Assert.Contains("baria start", Debug.lines);
        Assert.Equal("10", baria.transform.Find("timer").GetComponent<TextMesh>().text);
        Host.Run(3);
        Assert.Equal("7", baria.transform.Find("timer").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void IntReachesFloatParameter()
    {
        GameObject baria = (GameObject)Object.Instantiate(SmokeBariaPrefab(), new Vector3(10, 0, 0), Quaternion.identity);
        Host.Step();
        var ring = baria.transform.Find("RNG").GetComponent<LineRenderer>();
        // The ring built from the int argument has 21 points, with point 0 at x 25 and point 5 at
        // z 25.
        Assert.Equal(21, ring.positions.Count);
        Assert.Equal(25f, ring.positions[0].x, 3);
        Assert.Equal(25f, ring.positions[5].z, 3);
    }

    [Fact]
    public void SetPropertyChangesBoxedVectorInPlace()
    {
        var pl = new GameObject("PL");
        var cam = new GameObject("Camera");
        cam.transform.parent = pl.transform;
        cam.transform.position = new Vector3(10, 50, 0);
        var looker = new GameObject("looker").AddComponent<lookatPL>();
        Host.Step();
        // With the camera at (10, 50, 0) and the looker at the origin, yaw 90 with pitch 0 holds
        // only if the height change made through the property reached the stored vector.
        Assert.Equal(90f, looker.transform.eulerAngles.y, 2);
        Assert.Equal(0f, looker.transform.eulerAngles.x, 2);
    }

    [Fact]
    public void DestroyedObjectIsNull()
    {
        new GameObject("PL");
        var cam = new GameObject("Camera", typeof(Camera));
        cam.transform.parent = GameObject.Find("PL").transform;
        var plane = new GameObject("plane");
        var symbol = new GameObject("symbol", typeof(GUITexture)).AddComponent<unitSymbol_other>();
        Host.Step();
        UnityRuntimeServices.Invoke(symbol, "Target", new object[] { plane, 0, 0.7f, 5 }, typeof(MonoBehaviour));
        Host.Run(1.5f);
        // The symbol lives while its target does. Once the plane is destroyed it removes itself,
        // and the Boo runtime's equality and truth tests both treat the plane as null.
        Assert.True(symbol != null);
        Object.Destroy(plane);
        Host.Step();
        Host.Step();
        Assert.True(symbol == null);
        Assert.True(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(plane, null));
        Assert.False(Boo.Lang.Runtime.RuntimeServices.ToBool(plane));
    }
}
