using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityScript.Lang;
using Xunit;
using static TestKit;

// U4–U7: squads, recovery and supply, terrain, obstacles.
public class UnitTerrainTests
{
    public UnitTerrainTests() { SceneBuilder.Battlefield(); }


    // HPDis "hp(ctrl)" in percent.
    static int HP(movementManager mm) { return int.Parse(Regex.Match((string)Call(mm, "HPDis"), @"\d+").Value); }
    /// <summary>
    /// This takes the number in brackets, where HP takes the first digits: for "60(83)" HP is 60
    /// and Ctrl is 83.
    /// </summary>
    static int Ctrl(movementManager mm) { return int.Parse(Regex.Match((string)Call(mm, "HPDis"), @"\((\d+)\)").Groups[1].Value); }

    static movementManager Tank(string tag, Vector3 pos, float yaw = 0, float maxHP = 1000)
    {
        return SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank", maxHP), tag, pos, yaw);
    }

    // A trigger box with the given scripts: forest, bunker, field block, supply depot (on Ignore Raycast: it blocks no line of sight).
    // The leader's ACzone: a trigger of radius 30 that gives same-team units zone restore.
    static void Aura(movementManager leader)
    {
        var zone = SceneBuilder.Child(leader.gameObject, "ACZoneDetector", typeof(SphereCollider), typeof(ACzone));
        // Layer 2 is Unity's Ignore Raycast, so the zone blocks no line of sight.
        zone.layer = 2;
        zone.GetComponent<SphereCollider>().isTrigger = true;
        // A member 15 from the leader is inside this radius; one 150 away is not.
        zone.GetComponent<SphereCollider>().radius = 30;
    }

    static GameObject Area(string name, Vector3 pos, Vector3 size, params System.Type[] scripts)
    {
        var go = new GameObject(name, scripts);
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true; box.size = size;
        go.layer = 2;
        go.transform.position = pos;
        return go;
    }

    // A building with its four corner beacons and step, placed as the map holds it (no random turn, not an air target);
    // the beacons stand at their corners as in the prefab, or at its centre until each Beacon's Start places it.
    static GameObject Building(Vector3 pos, Vector3 size, bool placed = true)
    {
        var house = new GameObject("house", typeof(BoxCollider));
        house.layer = 9;
        house.GetComponent<BoxCollider>().size = size;
        house.transform.position = pos;
        var bm = house.AddComponent<BeaconManage>();
        bm.randomRotate = false; bm.abTGT = false;
        // Beacon 1 goes to (+x,+z), 2 to (+x,-z), 3 to (-x,-z) and 4 to (-x,+z), each 10 past the
        // walls. A 20 by 20 house puts them at (±20, ±20).
        for (int i = 1; i <= 4; i++)
            SceneBuilder.Child(house, "Beacon" + i, typeof(Beacon)).transform.localPosition = !placed ? Vector3.zero :
                new Vector3((i < 3 ? 1 : -1) * (size.x / 2 + 10), 0, (i == 1 || i == 4 ? 1 : -1) * (size.z / 2 + 10));
        SceneBuilder.Child(house, "step", typeof(BeaconStep));
        return house;
    }

    // A squad unit: four men, each with run/idle clips and a turret that faces the unit's target.
    static GameObject SquadUnitPrefab()
    {
        var man = new GameObject("squadModel", typeof(Animation), typeof(squad));
        var gun = SceneBuilder.Child(man, "turret", typeof(Animation), typeof(Turrt_Squad));
        SceneBuilder.Child(gun, "gunPoint");
        var sq = man.GetComponent<squad>();
        sq.turret = gun.transform;
        var ts = gun.GetComponent<Turrt_Squad>();
        ts.anime = true; ts.fire1firing = new AnimationClip();
        sq.idle = new AnimationClip(); sq.run = new AnimationClip();
        var prefab = SceneBuilder.UnitPrefab("infantry", maxHP: 100, projectile: SceneBuilder.ShellPrefab(0));
        var mm = prefab.GetComponent<movementManager>();
        mm.squad = true;
        mm.squadModel = Host.Prefab(man);
        return prefab;
    }

    [Fact]
    public void U4_Squads()
    {
        var unit = SceneBuilder.Unit(SquadUnitPrefab(), "BLUE", Vector3.zero);
        Host.Run(3);
        var men = unit.GetComponentsInChildren(typeof(squad)).Select(c => c.gameObject).ToArray();
        Assert.Equal(4, men.Length);
        Assert.All(men, m => Assert.Equal("idle", m.GetComponent<Animation>().lastPlayed));

        Call(unit, "SetPoint", new Vector3(0, 0, 30), new Vector3(0, 0, 30), false, false);
        Host.Run(1);
        Assert.All(men, m => Assert.Equal("run", m.GetComponent<Animation>().lastPlayed));
        Host.Run(4);
        Assert.All(men, m => Assert.Equal("idle", m.GetComponent<Animation>().lastPlayed));
        Assert.All(men, m => Assert.InRange(m.transform.position.z, 24, 27));

        // when the unit's turret fires, each man fires too and his turret faces the target
        var red = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank", maxHP: 1000, projectile: SceneBuilder.ShellPrefab(0)), "RED", new Vector3(30, 0, 60), 180);
        // Until a scan picks the red unit, every turret still faces the squad's heading, +z, so
        // the later check shows that they turned.
        Assert.All(men, m => Assert.Equal(1f, m.transform.Find("turret").forward.z, 3));
        Host.Run(8);
        foreach (var m in men)
        {
            Vector3 to = red.transform.position - m.transform.position;
            // Flattened onto the ground, a dot above 0.99 means within about 8 degrees of the
            // target.
            Assert.True(Vector3.Dot(m.transform.Find("turret").forward, new Vector3(to.x, 0, to.z).normalized) > 0.99f);
            Assert.Contains("fire1firing", m.transform.Find("turret").GetComponent<Animation>().played);
        }

        // half the HP gone: two men drop out
        Call(unit, "Damage", 0, 50f, 0f, Vector3.zero, null);
        Host.Run(2.5f);
        Assert.Equal(2, men.Count(m => m.activeSelf));
    }

    [Fact]
    public void U5_RecoveryAndSupply()
    {
        var leader = Tank("BLUE", Vector3.zero);
        leader.team = 2; leader.teamLeader = true;
        Aura(leader);
        // Max HP is 100 here, so HP points and percent are the same.
        var member = Tank("BLUE", new Vector3(15, 0, 0), 0, 100);
        var outsider = Tank("BLUE", new Vector3(150, 0, 0), 0, 100);
        member.team = outsider.team = 2;
        // The 12-wide depot reaches 6 from the leader, so the member at 15 stands outside it.
        Area("depot", Vector3.zero, new Vector3(12, 20, 12), typeof(supply));
        Host.Run(3);

        foreach (var u in new[] { member, outsider }) Call(u, "Damage", 0, 40f, 50f, Vector3.zero, null);
        Assert.Equal(60, HP(member));
        Assert.Equal(83, Ctrl(member));
        Host.Run(8);
        Assert.InRange(HP(member), 75, 80);          // out of battle, inside its leader's zone: 5 a second
        Assert.True(Ctrl(member) > 83);
        Assert.Equal(60, HP(outsider));              // team 2 away from any zone: nothing comes back
        Assert.Equal(83, Ctrl(outsider));
        Assert.InRange((int)Call(leader, "ShowSupply"), 8, 12);   // 2 every 2 s in the depot
    }

    [Fact]
    public void U6_Terrain()
    {
        var blue = Tank("BLUE", Vector3.zero);
        var red = Tank("RED", new Vector3(0, 0, 40), 180);
        Area("forest", new Vector3(0, 5, 40), new Vector3(20, 20, 20), typeof(Forest)).tag = "Forest";
        Host.Run(10);
        Assert.Equal(100, HP(red));                  // hidden: the enemy's scans never picked it
        // 300 of 1000 max HP is 30 points in full. Two thirds of that is 20, which leaves 80.
        Call(red, "Damage", 0, 300f, 0f, Vector3.zero, null);
        Assert.Equal(80, HP(red));                   // covered: two thirds of the damage

        Call(red, "SetPoint", new Vector3(40, 0, 40), new Vector3(40, 0, 40), false, false);
        // The forest's edge is at x 10, and 14 leaves a margin past it. The 300-step cap keeps a
        // stuck unit from hanging the run.
        for (int i = 0; i < 300 && red.transform.position.x < 14; i++) Host.Step();
        Assert.True(red.transform.position.x >= 14);
        int left = HP(red);
        Call(red, "Damage", 0, 300f, 0f, Vector3.zero, null);
        Assert.Equal(left - 30, HP(red));           // out of the forest: full damage
        Host.Run(5);
        Assert.True(HP(red) < left - 30);            // and the enemy picks it and hits it
    }

    [Fact]
    public void U7_Obstacles()
    {
        // a rock straight ahead: the front radar sees it, the rock holds the unit until the 360° radar gives it a way out, and it
        // steers round. Head-on, the held unit neither moves nor turns, so the way out comes only if the 0.5 s scans sample
        // the radar (a turn each 0.5 s) at drifting angles, as a clock kept in double precision makes them; a float clock
        // hit the same angle, in the sector CalBestAngle rejects, on every scan
        var dir = Vector3.forward;
        var unit = Tank("BLUE", Vector3.zero);
        var rock = new GameObject("rock", typeof(BoxCollider));
        rock.GetComponent<BoxCollider>().size = new Vector3(7, 10, 7);
        // The 10-high box is raised by half its height so it stands on the ground, centred 45
        // ahead.
        rock.transform.position = dir * 45 + Vector3.up * 5;
        // a building in the way: the long range radar asks it for a detour by a corner beacon
        var other = Tank("BLUE", new Vector3(-200, 0, 0));
        // The house spans x -210 to -190 and z 40 to 60, right across the other unit's straight
        // path from z 0 to z 100.
        var house = Building(new Vector3(-200, 5, 50), new Vector3(20, 10, 20));
        Host.Run(3);
        Call(unit, "SetPoint", dir * 90, dir * 90, false, false);
        Call(other, "SetPoint", new Vector3(-200, 0, 100), new Vector3(-200, 0, 100), false, false);
        float nearBeacon = float.MaxValue;
        // 500 slices of 0.04 s give 20 s of play, checked after each slice.
        for (int i = 0; i < 20 * 25; i++)
        {
            Host.Run(0.04f);
            Vector3 p = rock.transform.InverseTransformPoint(unit.transform.position);
            // 3.5 is half the rock's 7-wide box, so the unit's position must never enter its
            // footprint.
            Assert.False(Mathf.Abs(p.x) < 3.5f && Mathf.Abs(p.z) < 3.5f, "drove into the rock");
            // This keeps the closest pass to any corner beacon over the whole run. It must come
            // within 6.
            for (int b = 1; b <= 4; b++) nearBeacon = Mathf.Min(nearBeacon, Flat(other.transform.position, house.transform.Find("Beacon" + b).position));
            p = house.transform.InverseTransformPoint(other.transform.position);
            Assert.False(Mathf.Abs(p.x) < 10 && Mathf.Abs(p.z) < 10, "drove into the building");
        }
        Assert.InRange(Flat(unit.transform.position, dir * 90), 0, 6);
        Assert.InRange(nearBeacon, 0, 6);
        Assert.InRange(Flat(other.transform.position, new Vector3(-200, 0, 100)), 0, 6);
    }

    // Rules the terrain rests on.

    [Theory]
    [InlineData(1f, true)]
    [InlineData(0f, false)]
    public void Bunker_StopsShellsAtItsKillRate(float killRate, bool stopped)
    {
        var shell = SceneBuilder.ShellPrefab();
        // Unity reports a trigger contact only if one side has a Rigidbody. Kinematic keeps
        // physics from moving the shell.
        shell.AddComponent<Rigidbody>().isKinematic = true;
        // Each hit leaves a clone named "hit(Clone)", which is how hits are found below.
        shell.GetComponent<shell>().hitEffect1 = Host.Prefab(new GameObject("hit"));
        var blue = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank", 1000, projectile: shell), "BLUE", Vector3.zero);
        var red = Tank("RED", new Vector3(0, 0, 40), 180);
        // The bunker spans z 17 to 23 between the two tanks, which stand 20 from its centre on
        // either side.
        Area("bunker", new Vector3(0, 5, 20), new Vector3(10, 10, 6), typeof(bunker)).GetComponent<bunker>().killRate = killRate;
        Host.Run(10);
        Assert.Equal(stopped, HP(red) == 100);
        var hits = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "hit(Clone)");
        // Stopped shells must leave their hit mark in the 15 to 24 band around the bunker.
        Assert.Equal(stopped, hits.Any(h => h.position.z > 15 && h.position.z < 24));   // killed at the bunker
    }

    [Fact]
    public void FieldBlock_HaltsAUnitThatEntersIt()
    {
        var unit = Tank("BLUE", Vector3.zero);
        // The block spans z 28 to 32 and is 40 wide, across the path to z 80.
        Area("block", new Vector3(0, 5, 30), new Vector3(40, 10, 4), typeof(fieldBlock));
        Host.Run(3);
        Call(unit, "SetPoint", new Vector3(0, 0, 80), new Vector3(0, 0, 80), false, false);
        Host.Run(10);
        Assert.InRange(unit.transform.position.z, 24, 32);
        Assert.False((bool)Call(unit, "MoveRDY"));
        Assert.Equal("idle", Call(unit, "VEStat"));
    }

    [Fact]
    public void Building_WithoutBeaconsCoversLikeAForest()
    {
        var unit = Tank("BLUE", new Vector3(0, 0, 40));
        var house = Area("house", new Vector3(0, 5, 40), new Vector3(20, 20, 20), typeof(BeaconManage));
        var bm = house.GetComponent<BeaconManage>();
        // With activeBeacon off and no Beacon children, the house offers no detour and acts only
        // as cover.
        bm.activeBeacon = false; bm.abTGT = false;
        Host.Run(3);
        Call(unit, "Damage", 0, 300f, 0f, Vector3.zero, null);
        Assert.Equal(80, HP(unit));
        Call(unit, "SetPoint", new Vector3(40, 0, 40), new Vector3(40, 0, 40), false, false);
        Host.Run(5);
        Assert.True(unit.transform.position.x > 14);
        Call(unit, "Damage", 0, 300f, 0f, Vector3.zero, null);
        // This is 80 less the full 30 points of a 300 hit on 1000 max HP.
        Assert.Equal(50, HP(unit));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]   // the beacons' Starts place them one by one: each must reckon with its neighbours' new places
    public void Building_NoCornerSeesBothEnds_DetourByTwoBeacons(bool placed)
    {
        var unit = Tank("BLUE", Vector3.zero);
        // The 60 by 10 house spans x -30 to 30 and z 25 to 35. Its beacons stand at x ±40, z 15
        // and 45, so a way round passes two beacons on one side.
        var house = Building(new Vector3(0, 5, 30), new Vector3(60, 10, 10), placed);
        Host.Run(3);
        Call(unit, "SetPoint", new Vector3(0, 0, 50), new Vector3(0, 0, 50), false, false);
        var beacons = Enumerable.Range(1, 4).Select(b => house.transform.Find("Beacon" + b)).ToArray();
        var near = new float[4];
        for (int b = 0; b < 4; b++) near[b] = float.MaxValue;
        for (int i = 0; i < 20 * 10; i++)
        {
            Host.Run(0.1f);
            for (int b = 0; b < 4; b++) near[b] = Mathf.Min(near[b], Flat(unit.transform.position, beacons[b].position));
        }
        Assert.Contains(Debug.lines, l => l.StartsWith(house.name + ":Beacon"));
        // Exactly two beacons come within 6, as a detour by one side's near and far beacons gives.
        Assert.Equal(2, near.Count(d => d < 6));
        Assert.InRange(Flat(unit.transform.position, new Vector3(0, 0, 50)), 0, 6);
    }

    [Fact]
    public void Radar_RecommendsTheClearWayNearestAhead()
    {
        // the 360° radar finds clear ways at 300° (60° left) and then at 100° (100° right): the unit dodges to the left
        var unit = Tank("BLUE", Vector3.zero);
        var radar = unit.transform.Find("UnitSet/Radar");
        Host.Run(3);
        Call(unit, "SetPoint", new Vector3(0, 0, 200), new Vector3(0, 0, 200), false, false);
        Host.Run(1);
        // With all three radars off, only the DoDodge calls below feed the unit.
        Call(radar.GetComponent<RADAR2>(), "RadarOn", false);
        foreach (var r in new[] { "FrontRadar", "BackRadar" }) Call(unit.transform.Find("UnitSet/" + r).GetComponent<FrontRadar>(), "RadarOn", false);
        Call(unit, "DoDodge", true, "none", null);       // a scan ends
        foreach (int ang in new[] { 300, 100 })
        {
            // Each report is made with the radar turned to that clear way's angle.
            radar.localRotation = Quaternion.Euler(0, ang, 0);
            Call(unit, "DoDodge", true, "short", null);
        }
        Host.Run(2.1f);
        float x = unit.transform.position.x;
        Call(unit, "DoDodge", true, "none", null);       // the next scan ends: the unit takes the way it was given
        Host.Run(1);
        // Left is -x, as the unit heads +z.
        Assert.True(unit.transform.position.x < x - 1);
        Assert.True(unit.transform.forward.x < -0.3f);
    }

    [Fact]
    public void Recovery_AndSupply_StopWhenTheUnitLeaves()
    {
        var leader = Tank("BLUE", Vector3.zero, 0, 100);
        leader.team = 2; leader.teamLeader = true;
        Aura(leader);
        var member = Tank("BLUE", new Vector3(15, 0, 0), 0, 100);
        member.team = 2;
        Area("depot", Vector3.zero, new Vector3(12, 20, 12), typeof(supply));
        // A second depot under the member shows that standing in one still gives it nothing.
        Area("depot", new Vector3(15, 0, 0), new Vector3(12, 20, 12), typeof(supply));
        Host.Run(5);
        Assert.True((int)Call(leader, "ShowSupply") > 0);
        Assert.Equal(0, (int)Call(member, "ShowSupply"));        // only a team leader is supplied

        // the leader drives off: out of its depot, and its zone leaves the member behind
        Call(leader, "SetPoint", new Vector3(0, 0, -50), new Vector3(0, 0, -50), false, false);
        // At (0,0,-50) the leader is about 52 from the member, outside the zone's 30, and off its
        // own depot.
        Host.Run(7);
        // This is the baseline, and it must not grow while the leader is away.
        int supplied = (int)Call(leader, "ShowSupply");
        Call(member, "Damage", 0, 40f, 0f, Vector3.zero, null);
        Host.Run(8);
        // 40 is taken off 100 max HP, and nothing comes back outside the zone.
        Assert.Equal(60, HP(member));
        Assert.Equal(supplied, (int)Call(leader, "ShowSupply"));
    }
}
