using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;

// U1–U3: a unit's orders, engagement, damage, morale and death.
public class UnitTests
{
    public UnitTests() { SceneBuilder.Battlefield(); }

    [Fact]
    public void U1_MoveOrder()
    {
        var mm = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "BLUE", new Vector3(0, 0, 0));
        Host.Run(3);
        UnityRuntimeServices.Invoke(mm, "SetPoint", new object[] { new Vector3(60, 0, 60), new Vector3(60, 0, 60), false, false }, typeof(MonoBehaviour));
        Host.Run(15);
        Vector3 p = mm.transform.position;
        Assert.InRange(new Vector2(p.x - 60, p.z - 60).magnitude, 0, 6);
        Assert.Equal(45f, mm.transform.eulerAngles.y, 0);
        Assert.True(mm.GetComponent<CharacterController>().isGrounded);
        System.Console.WriteLine(string.Join("\n", Debug.lines.Where(l => l.StartsWith("Error"))));
    }
}
