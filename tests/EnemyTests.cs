using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;
using static TestKit;

// E1–E5: enemy spawns, spawners, routes, team AI, enemy air.
public class EnemyTests
{
    readonly GameObject sep;

    public EnemyTests()
    {
        SceneBuilder.Battlefield();
        // A fixed seed makes the random rolls repeat, so the positions and counts asserted below
        // stay stable.
        Random.seed = 8;
        sep = GameObject.Find("SepAI");
        // the scene's portraits run 0–10 (the missions and the cheat show portrait 10)
        GameObject.Find("PL/Camera").GetComponent<CameraRay>().tatie = new Texture2D[11];
    }


    /// <summary>
    /// FindObjectsOfType returns active objects only, so deactivated clones are not counted.
    /// </summary>
    static GameObject[] Clones(string name) { return Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject).Where(g => g.name == name).ToArray(); }

    // The units of a side (CameraRay renames the units it registers).
    static movementManager[] Units(string tag) { return Object.FindObjectsOfType(typeof(movementManager)).Cast<movementManager>().Where(u => u.tag == tag).ToArray(); }


    [Fact]
    public void E1_SeptemberAISpawns()
    {
        var sai = sep.GetComponent<SeptemberAI>();
        sai.unit1 = SceneBuilder.UnitPrefab("tankA");
        sai.unit2 = SceneBuilder.UnitPrefab("tankB");
        sai.spamBox1 = new GameObject("spamBox1");
        sai.spamBox1.transform.position = new Vector3(200, 0, 200);
        sai.spamRate = 1; sai.maxSpam = 2; sai.spam = true;
        sai.cheatUnit = SceneBuilder.UnitPrefab("cheat");
        sai.cheatUnitPosY = 2;
        // With spamRate 1 and maxSpam 2, one unit is expected after 1.5 s and never more than two
        // afterwards.
        Host.Run(1.5f);
        Assert.Single(Units("RED"));
        Host.Run(3);
        var spawned = Units("RED");
        Assert.Equal(2, spawned.Length);
        Assert.All(spawned, u => Assert.InRange(Flat(u.transform.position, new Vector3(200, 0, 200)), 0, 1));

        // p + o: the cheat message on the HUD and the cheat unit, once
        Input.SetKey("p", true); Input.SetKey("o", true);
        Host.Run(0.5f);
        Input.SetKey("p", false); Input.SetKey("o", false);
        Host.Step();
        Assert.Contains("cheat", Debug.lines);
        Assert.Contains("出会った敵を全てペースト状にしてやろう！", GUI.drawn);
        // The keys stay down for many frames, but exactly one cheat clone is expected.
        var cheat = Assert.Single(Clones("cheat(Clone)"));
        Assert.InRange(Flat(cheat.transform.position, new Vector3(500, 0, 50)), 0, 1);
        Assert.Equal(2, Units("RED").Length);
        Host.Run(5);
        Assert.DoesNotContain("出会った敵を全てペースト状にしてやろう！", GUI.drawn);
        Assert.Equal(2, Units("RED").Length);
        // The cheat unit is untagged and so does not count toward the RED cap of two.
        Assert.Single(Units("Untagged"));

        Press("escape");
        Assert.Equal(0, Application.loadedLevelRequested);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    // A spawner as the missions hold them: its unit prefabs, the trigerDie it gives each unit and the destination.
    static unitSpamBox SpamBox(Vector3 pos, Vector3 destination, params GameObject[] units)
    {
        var box = new GameObject("spamBox", typeof(unitSpamBox)).GetComponent<unitSpamBox>();
        box.transform.position = pos;
        for (int i = 0; i < units.Length; i++) box.unit[i] = units[i];
        box.TD = Host.Prefab(new GameObject("trigerDie", typeof(trigerDie)));
        box.Destination = new GameObject("destination").transform;
        box.Destination.position = destination;
        return box;
    }

    [Fact]
    public void E2_Spawners()
    {
        var manager = sep.AddComponent<customEventManager105>();
        manager.intervalTime[2] = 1000;
        var box = SpamBox(Vector3.zero, new Vector3(0, 0, 60), SceneBuilder.UnitPrefab("tankA"), SceneBuilder.UnitPrefab("tankB"));
        var arts = new unitSpamBox_Artillery[2];
        for (int i = 0; i < 2; i++)
        {
            arts[i] = new GameObject("artBox", typeof(unitSpamBox_Artillery)).GetComponent<unitSpamBox_Artillery>();
            arts[i].unitArt = SceneBuilder.UnitPrefab("howitzer");
            arts[i].artNum = i + 1;
            arts[i].transform.position = new Vector3(-100 + 50 * i, 0, -100);
        }
        Host.Step();
        // as customEventManager105 orders a batch: units 1 or 0, ratio, count, seconds, tag, die code, madProb, register code
        Call(box, "Spam", 1, 0, 0.5f, 2, 1, "RED", 101, 0.3f, 7);
        foreach (var art in arts) Call(art, "SpamA");
        Host.Run(2.2f);
        var red = Units("RED");
        Assert.Equal(2, red.Length);
        foreach (var u in red)
        {
            Assert.Equal(6, u.teamNum());
            Assert.Equal(0.3f, u.madProb);
            var die = u.GetComponentInChildren(typeof(trigerDie)) as trigerDie;
            Assert.Equal(101, die.CODE);
        }
        // UL is read by reflection, so renaming or retyping the private field breaks this test
        // only at run time.
        var registered = (GameObject[])typeof(customEventManager105).GetField("UL", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(manager);
        Assert.Contains(registered[7], red.Select(u => u.gameObject));
        var ray = GameObject.Find("PL/Camera").GetComponent<CameraRay>();
        // artNum 1 and 2 decide which CameraRay field each box fills; the boxes sit at x = −100 +
        // 50·i, that is −100 and −50.
        Assert.Equal("BLUE", ray.artUnit1.tag);
        Assert.InRange(Flat(ray.artUnit1.transform.position, new Vector3(-100, 0, -100)), 0, 1);
        Assert.InRange(Flat(ray.artUnit2.transform.position, new Vector3(-50, 0, -100)), 0, 1);

        // the batch drives on to its destination (the first there, the second behind it) and the box stops after its count
        Host.Run(5);
        Assert.Equal(2, Units("RED").Length);
        // Only the first unit must reach the destination closely; the second follows within 30.
        Assert.InRange(Flat(registered[7].transform.position, new Vector3(0, 0, 60)), 0, 6);
        Assert.All(Units("RED"), u => Assert.InRange(Flat(u.transform.position, new Vector3(0, 0, 60)), 0, 30));
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    // A route node as the maps hold them: a small trigger named "N…", tagged STEALTH.
    static T Node<T>(string name, Vector3 pos) where T : Component
    {
        var node = new GameObject(name, typeof(SphereCollider), typeof(T));
        // Units find route nodes by this tag and the "N" name, so both must match what the maps
        // hold.
        node.tag = "STEALTH";
        node.GetComponent<SphereCollider>().isTrigger = true;
        node.GetComponent<SphereCollider>().radius = 5;
        node.transform.position = pos;
        return node.GetComponent<T>();
    }

    [Fact]
    public void E3_Routes()
    {
        var fork = Node<nord>("N1", new Vector3(0, 0, 30));
        // With weights 0 and 100, N3 is the heavier branch, which is where a is expected to hold.
        fork.AnID = "N2"; fork.AnP = 0; fork.BnID = "N3"; fork.BnP = 100;
        Node<nord>("N2", new Vector3(-30, 0, 30));
        Node<nord>("N3", new Vector3(30, 0, 30));
        var pool = Node<nordSpread>("N4", new Vector3(0, 0, -40));
        // The pool waits for two units, so c alone stays idle until b arrives.
        pool.AnID = "P1"; pool.poolUnit = 2;
        new GameObject("P1").transform.position = new Vector3(20, 0, -100);
        var tank = SceneBuilder.UnitPrefab("tank");
        var a = SceneBuilder.Unit(tank, "RED", Vector3.zero);
        var b = SceneBuilder.Unit(tank, "RED", new Vector3(40, 0, -30));
        var c = SceneBuilder.Unit(tank, "RED", new Vector3(-60, 0, -40), 90);
        Host.Step();
        Call(c, "SetPoint", pool.transform.position, pool.transform.position, false, false);

        // c reaches the pool first and waits on its slot; a and b seek their nearest node when idle
        Host.Run(7.5f);
        // c waits at a slot offset from the pool centre at (0, 0, −40), not on the node itself.
        Assert.InRange(Flat(c.transform.position, new Vector3(5, 0, -46)), 0, 6);
        Assert.Equal("idle", c.VEStat());
        Assert.Contains("0", Debug.lines);
        Assert.DoesNotContain("gogogo", Debug.lines);
        // b fills the pool and both are released to P1; a went on from N1 to its heavier next node N3 and holds there
        Host.Run(10);
        Assert.Contains("gogogo", Debug.lines);
        Assert.InRange(Flat(a.transform.position, new Vector3(30, 0, 30)), 0, 8);
        Assert.True(a.holdOn);
        Assert.InRange(Flat(c.transform.position, new Vector3(20, 0, -100)), 0, 8);
        // b arrives behind c, so its tolerance is twice c's.
        Assert.InRange(Flat(b.transform.position, new Vector3(20, 0, -100)), 0, 16);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    // A team of the AI mode: "OctAI_<id>" with its OctoberAI and FormationBox, the leader (its RNG2 ring and stat text) and members.
    static OctoberAI Team(int id, string tag, Vector3 pos, int members)
    {
        var leader = SceneBuilder.UnitPrefab("leader", 1000);
        SceneBuilder.Child(leader, "UnitSet/RNG2", typeof(rngCircle));
        SceneBuilder.Child(leader, "UnitSet/RNG2/stat", typeof(TextMesh));
        Host.Prefab(leader).GetComponent<movementManager>().teamLeader = true;
        var ai = new GameObject("OctAI_" + id, typeof(OctoberAI)).GetComponent<OctoberAI>();
        ai.myID = id;
        ai.FormationBox = new GameObject("FormationBox" + id, typeof(Formation));
        for (int i = 0; i < ai.weaponPower.Length; i++) ai.weaponPower[i] = 10;
        var member = SceneBuilder.UnitPrefab("member");
        // The loop runs members + 1 times: index 0 is the leader, the rest are members spaced 20
        // apart along x.
        for (int i = 0; i <= members; i++)
        {
            var u = SceneBuilder.Unit(i == 0 ? leader : member, tag, pos + new Vector3(20 * i, 0, 0));
            // classicAI off and team set to id hand these units to the OctoberAI of that id.
            u.classicAI = false; u.team = id;
            if (i == 0) ai.teamList[0] = u.gameObject;
        }
        return ai;
    }

    [Fact]
    public void E4_TeamAI()
    {
        new GameObject("NovAI", typeof(NovemberAI));
        var red = Team(6, "RED", Vector3.zero, 2);
        var blue = Team(1, "BLUE", new Vector3(0, 0, 200), 0);
        blue.AIctrl = false;
        var stat = red.teamList[0].transform.Find("UnitSet/RNG2/stat").GetComponent<TextMesh>();
        var members = Units("RED").Where(u => !u.teamLeader).ToArray();
        var target = blue.teamList[0];
        float before = members.Min(u => Flat(u.transform.position, target.transform.position));

        // the members join their team; at the first report the leader sees the enemy team within 350
        Host.Run(5.5f);
        Assert.Equal(new[] { 1, 2 }, members.Select(u => u.ShowTeamID()).OrderBy(i => i));
        Assert.Equal("engage", stat.text);
        Assert.Contains("register AI team 1", Debug.lines);
        // NovemberAI scores the teams against each other (200 - the other side's strength)
        Host.Run(2);
        // 170 = 200 − 30 and 190 = 200 − 10, matching weaponPower 10 for each of red's three units
        // and blue's one.
        Assert.Contains("team1 go to 6 (point:170)", Debug.lines);
        Assert.Contains("team6 go to 1 (point:190)", Debug.lines);
        // the red team forms its groups, lines them up towards the target and, once there, attacks it
        Host.Run(3);
        Assert.Equal("str3", stat.text);
        Assert.Contains(Debug.lines, l => l.StartsWith("OctAI_6 tgt is " + target.name));
        Assert.Contains(Debug.lines, l => l.Contains("add grp1"));
        Host.Run(8);
        Assert.Contains("OctAI_6 grp1 move done", Debug.lines);
        Host.Run(4);
        // Every member must end more than 30 closer than the nearest member started: about √(20² +
        // 200²) ≈ 201 at the start, so all must be under about 171.
        Assert.True(members.Max(u => Flat(u.transform.position, target.transform.position)) < before - 30);
        // the tactic was started once, though the strategy came round again while the groups still moved
        Assert.Single(Debug.lines, l => l.StartsWith("OctAI_6 tgt is"));
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    // Groups formed anew (a new tactic after a retreat) after a loss: each unit is in one group only.
    [Fact]
    public void TeamAI_GroupsFormedAnew()
    {
        new GameObject("NovAI", typeof(NovemberAI));
        var red = Team(6, "RED", Vector3.zero, 4);
        red.AIctrl = false;
        for (int i = 0; i < red.weaponPower.Length; i++) red.weaponPower[i] = 30;
        Host.Run(5.5f);
        red.FundGroup(90);
        var lost = red.teamList[1];
        Call(lost.GetComponent<movementManager>(), "Damage", 0, 10000, 0, lost.transform.position, null);
        // Unity overrides == so a destroyed GameObject compares equal to null, which is why the
        // check is written as lost == null; the loop polls for up to 20 × 0.1 s = 2 s.
        for (int i = 0; i < 20 && lost != null; i++) Host.Run(0.1f);
        Assert.True(lost == null);
        red.FundGroup(90);
        // grpList is private and read by reflection, so a rename fails only at run time; row 1 and
        // row 2 are the groups compared below.
        var groups = (GameObject[,])typeof(OctoberAI).GetField("grpList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(red);
        // Of the four members one was lost, so three slots of group 1 remain filled.
        Assert.Equal(3, Enumerable.Range(1, 4).Count(i => groups[1, i] != null));
        // No unit may sit in both group 1 and group 2 after regrouping.
        for (int i = 0; i < red.unitNum; i++) Assert.False(groups[1, i] != null && groups[2, i] != null);
    }

    // NovemberAI on a test bench of testOctAI teams (fixed stats): the scores it computes and the task each team is sent.
    [Fact]
    public void NovemberAICommandsTestTeams()
    {
        new GameObject("NovAI", typeof(NovemberAI)).GetComponent<NovemberAI>().octAIName = "testOctAI";
        var blue = new GameObject("blueTeam", typeof(testOctAI)).GetComponent<testOctAI>();
        blue.myID = 1; blue.testStat = new Vector4(1, 1, 50, 100);
        var red = new GameObject("redTeam", typeof(testOctAI)).GetComponent<testOctAI>();
        red.myID = 6; red.testStat = new Vector4(1, 1, 30, 0);
        red.transform.position = new Vector3(0, 0, 600);
        Host.Run(7.1f);
        // 600 apart: distance factor 0.625; blue's supply 100 / 225 strengthens its bid, red's strength falls to 16
        Assert.Contains("cal", Debug.lines);
        Assert.Contains("team1 go to 6 (point:197)", Debug.lines);
        Assert.Contains("team6 go to 1 (point:150)", Debug.lines);
        Assert.Contains("testOctAI 1 StrCommand 1 (0.0, 0.0, 600.0)", Debug.lines);
        Assert.Contains("testOctAI 6 StrCommand 1 (0.0, 0.0, 0.0)", Debug.lines);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    // notice's enemy bomber: a tall trigger that finds BLUE units below it, its sound box and its falling bombs.
    static GameObject BomberPrefab()
    {
        var bo = new GameObject("bomber", typeof(BoxCollider), typeof(Rigidbody), typeof(bomber));
        bo.GetComponent<BoxCollider>().isTrigger = true;
        // The collider is 200 tall so the trigger reaches BLUE units far below the flying bomber.
        bo.GetComponent<BoxCollider>().size = new Vector3(10, 200, 10);
        // Kinematic keeps physics from moving the bomber while its Rigidbody still lets the
        // trigger fire.
        bo.GetComponent<Rigidbody>().isKinematic = true;
        var b = bo.GetComponent<bomber>();
        b.beacon = SceneBuilder.Child(bo, "beacon");
        b.sndBox = SceneBuilder.Child(bo, "sndBox", typeof(AudioSource));
        b.sndBox.SetActive(false);
        var bomb = new GameObject("bomb", typeof(SphereCollider), typeof(Rigidbody), typeof(bomb));
        bomb.GetComponent<SphereCollider>().isTrigger = true;
        bomb.GetComponent<bomb>().exp = Host.Prefab(new GameObject("exp"));
        b.bomb = Host.Prefab(bomb);
        return Host.Prefab(bo);
    }

    [Fact]
    public void E5_EnemyAir()
    {
        var pop = SceneBuilder.Pop();
        var n = SceneBuilder.Notice(sep, 0, false, new[] { 100, 200, 300 });
        n.abPos = new Vector3(0, 60, -150);
        n.AB = SceneBuilder.ABPrefab(SceneBuilder.UnitPrefab("paratroop"));
        n.BO = BomberPrefab();
        n.abInterval = 3; n.boInterval = 5;
        // With no random spread the drops come exactly every 3 s and the bomber every 5 s.
        n.abRandam = n.boRandam = 0;
        var building = new GameObject("building", typeof(BeaconManage));
        building.GetComponent<BeaconManage>().randomRotate = false;
        building.transform.position = new Vector3(80, 0, 80);
        var blue = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "BLUE", Vector3.zero);

        // every 3 s a paradrop flies to the registered building and drops a RED unit of team 6 there
        Host.Run(8);
        Assert.Equal("敵空挺の降下！ ", pop.txt.guiText.text);
        Assert.NotEmpty(Units("RED"));
        Assert.All(Units("RED"), u => Assert.InRange(Flat(u.transform.position, building.transform.position), 0, 12));
        Assert.All(Units("RED"), u => Assert.Equal(6, u.teamNum()));
        // at 5 s the bomber flies over the BLUE unit and drops five bombs a second apart along its way, which explode on Terrain (the next bomber comes at 10 s)
        Host.Run(6.5f);
        Assert.Contains("search bo tgt : OK", Debug.lines);
        var exps = Clones("exp(Clone)");
        Assert.Equal(5, exps.Length);
        // A height between 0 and 1.5 means each bomb burst on the ground.
        Assert.All(exps, e => Assert.InRange(e.transform.position.y, 0, 1.5f));
        Assert.InRange(exps.Min(e => Flat(e.transform.position, blue.transform.position)), 0, 80);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    // A pool released early: the mission's ForceSpread (code 405) sends ForceGO to its nordSpread before it is full.
    [Fact]
    public void NordSpreadForcedRelease()
    {
        var manager = sep.AddComponent<customEventManager105>();
        manager.intervalTime[2] = 1000;
        var pool = Node<nordSpread>("N4", new Vector3(0, 0, 30));
        pool.AnID = "N5";
        // ForceSpread(0) acts on nordS[0], so the pool must be stored in that slot.
        manager.nordS[0] = pool.gameObject;
        Node<nord>("N5", new Vector3(30, 0, 90));
        var u = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "RED", Vector3.zero);
        Host.Step();
        Call(u, "SetPoint", pool.transform.position, pool.transform.position, false, false);
        Host.Run(6);
        Assert.Contains("0", Debug.lines);
        Assert.InRange(Flat(u.transform.position, pool.transform.position), 0, 10);
        Call(manager, "ForceSpread", 0);
        // The release is logged during the call itself, before any further frame.
        Assert.Contains("forced release", Debug.lines);
        Host.Run(9);
        Assert.InRange(Flat(u.transform.position, new Vector3(30, 0, 90)), 0, 8);
        Assert.True(u.holdOn);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    // A held batch (holdOn) with no die code and a madProb out of range: no trigerDie, the unit keeps its post at the
    // destination instead of seeking the node beside it, and movementManager refuses the madProb.
    [Fact]
    public void SpawnerHoldsItsBatch()
    {
        var box = SpamBox(Vector3.zero, new Vector3(0, 0, 40), SceneBuilder.UnitPrefab("tank"));
        box.holdOn = true;
        Node<nord>("N1", new Vector3(40, 0, 40));
        Host.Step();
        // Die code −1 gives no trigerDie, madProb 2 lies outside the accepted range, and register
        // code −1 registers nothing.
        Call(box, "Spam", 0, -1, 0, 1, 1, "RED", -1, 2f, -1);
        Host.Run(14);
        var u = Assert.Single(Units("RED"));
        Assert.Null(u.GetComponentInChildren(typeof(trigerDie)));
        Assert.Contains("madP is out of range", Debug.lines);
        Assert.True(u.holdOn);
        // Held at its destination, the unit must not move to N1 some 40 away.
        Assert.InRange(Flat(u.transform.position, new Vector3(0, 0, 40)), 0, 6);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }
}
