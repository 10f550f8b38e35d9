/*
 * Exercises tank units in a freshly built battlefield scene. Each test spawns units through
 * SceneBuilder, advances simulated time with Host.Run or Host.Step, and invokes unit members by
 * name through the static Call helper. It then checks positions, flags, HP strings and Debug
 * output. Orders must be given after the units have run for a few seconds, and checks must follow
 * enough simulated time for the result.
 */
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;
using static TestKit;

// U1–U3: a unit's orders, engagement, damage, morale and death.
public class UnitTests
{
    /// <summary>
    /// xUnit creates a new instance for every Fact, so each test starts from its own freshly built
    /// battlefield.
    /// </summary>
    public UnitTests() { SceneBuilder.Battlefield(); }


    [Fact]
    public void U1_MoveOrder()
    {
        var mm = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "BLUE", Vector3.zero);
        Host.Run(3);
        Call(mm, "SetPoint", new Vector3(60, 0, 60), new Vector3(60, 0, 60), false, false);
        // A single step lets the order take effect before Rotate1 is read.
        Host.Step();
        Assert.True((bool)Call(mm, "Rotate1"));
        Host.Run(15);
        Assert.InRange(Flat(mm.transform.position, new Vector3(60, 0, 60)), 0, 6);
        // From the origin, the target at (60, 0, 60) lies at a heading of atan2(60, 60), which is
        // 45 degrees.
        Assert.Equal(45f, mm.transform.eulerAngles.y, 0);
        Assert.True(mm.GetComponent<CharacterController>().isGrounded);
        Assert.Equal("idle", Call(mm, "VEStat"));

        // waypoints are driven through in order
        Call(mm, "SetWaypoint", new Vector3(60, 0, 0), false, false);
        Call(mm, "SetWaypoint", new Vector3(0, 0, 0), false, false);
        Call(mm, "MakeRotate1RdyTrue");
        // nearSecondBeforeFirst records the distance to the origin only while the unit has not yet
        // come within 6 of the first waypoint. Keeping it above 30 shows the unit did not cut
        // straight to the second waypoint. The loop covers 200 × 0.1 = 20 seconds.
        float nearFirst = float.MaxValue, nearSecondBeforeFirst = float.MaxValue;
        for (int i = 0; i < 200; i++)
        {
            Host.Run(0.1f);
            nearFirst = Mathf.Min(nearFirst, Flat(mm.transform.position, new Vector3(60, 0, 0)));
            if (nearFirst > 6) nearSecondBeforeFirst = Mathf.Min(nearSecondBeforeFirst, Flat(mm.transform.position, Vector3.zero));
        }
        Assert.InRange(nearFirst, 0, 6);
        Assert.True(nearSecondBeforeFirst > 30);
        Assert.InRange(Flat(mm.transform.position, Vector3.zero), 0, 6);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    [Fact]
    public void U2_Engage()
    {
        var manager = GameObject.Find("SepAI").AddComponent<customEventManager105>();
        manager.intervalTime[2] = 1000;
        var blue = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "BLUE", Vector3.zero);
        // Red is spawned 40 ahead of blue and turned 180 degrees so that the two face each other.
        var red = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank", maxHP: 30), "RED", new Vector3(0, 0, 40), 180);
        var die = new GameObject("trigerDie", typeof(trigerDie));
        die.GetComponent<trigerDie>().CODE = 101;
        die.transform.parent = red.transform;
        Host.Run(4);
        Assert.Equal("100(100)", Call(red, "HPDis"));
        // The loop ends early once red is destroyed, because Unity's overloaded == makes a
        // destroyed object compare equal to null.
        for (int i = 0; i < 30 && red != null; i++) Host.Run(1);
        Assert.True(red == null);
        Assert.True(blue != null);
        Assert.NotEqual("100(100)", Call(blue, "HPDis"));
        // The trigerDie object was parented to red, so it disappears along with red.
        Assert.True(GameObject.Find("trigerDie") == null);
        Host.Run(3);
        Assert.Contains(Debug.lines, l => l.StartsWith("current:") && l.EndsWith("dead:1)"));
    }

    [Fact]
    public void U3_DamageMoraleAndRecovery()
    {
        var mm = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "BLUE", Vector3.zero);
        var attacker = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "RED", new Vector3(0, 0, 300), 180);
        Host.Run(3);
        Call(mm, "Damage", 0, 20f, 10f, Vector3.zero, null);
        Assert.StartsWith("60(", (string)Call(mm, "HPDis"));
        // Fifteen seconds without further damage is expected to restore full HP.
        Host.Run(15);
        Assert.Equal("100(100)", Call(mm, "HPDis"));

        // losing its nerve, it flees from the attacker and stops later
        Call(mm, "Damage", 0, 1f, 48f, Vector3.zero, attacker.gameObject);
        Assert.True((bool)Call(mm, "FLEE"));
        Host.Run(20);
        Assert.True(mm.transform.position.z < -60);
        Assert.False((bool)Call(mm, "FLEE"));
        Assert.False((bool)Call(mm, "MoveRDY"));
    }

    // Rules the units rest on.

    [Fact]
    public void Engage_WithOnlyASecondaryTurret()
    {
        var prefab = SceneBuilder.UnitPrefab("tank");
        var pm = prefab.GetComponent<movementManager>();
        // Turret A's turret, range and angle are moved into slot B, leaving only the secondary
        // turret. Red's high maxHP keeps it alive so that its HP can be read afterwards.
        pm.TurretB = pm.TurretA; pm.RngB = pm.RngA; pm.angB = pm.angA;
        pm.TurretA = null;
        var blue = SceneBuilder.Unit(prefab, "BLUE", Vector3.zero);
        var red = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank", maxHP: 1000), "RED", new Vector3(0, 0, 40), 180);
        Host.Run(10);
        Assert.NotEqual("100(100)", Call(red, "HPDis"));
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    [Fact]
    public void Formation_TakesFifteenAndLeavesTheRest()
    {
        var box = GameObject.Find("FormationBox");
        // Sixteen units are placed 10 apart, from x = -75 to x = 75.
        var units = Enumerable.Range(0, 16).Select(i => SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "RED", new Vector3(i * 10 - 75, 0, 0))).ToArray();
        Host.Run(3);
        var formation = box.GetComponent<Formation>();
        Call(formation, "ResetUnitList");
        foreach (var u in units) Call(formation, "AddUnitList2", u.gameObject);
        box.transform.position = new Vector3(0, 0, 100);
        Call(formation, "CPset", new Vector3(0, 0, 0));
        Call(formation, "LetsGO2", false);
        Host.Run(1);
        // A unit counts as having taken the order if it is rotating or ready to move. Exactly 15
        // do, and the sixteenth unit added is left out.
        Assert.Equal(15, units.Count(u => (bool)Call(u, "Rotate1") || (bool)Call(u, "MoveRDY")));
        Assert.False((bool)Call(units[15], "Rotate1") || (bool)Call(units[15], "MoveRDY"));
    }
}
