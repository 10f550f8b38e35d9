/*
 * Plays the map-control rules of the battlefield built for 105 through short simulated runs: zones
 * taken by a leader, the aura that restores HP, reactors carried to the HQ's detector and spent on
 * its command pad, and the notice's score and clock. Each test places its pieces with the static
 * helpers, advances time with Host.Run or Host.Step, and reads the outcome from text meshes, line
 * colours, GUI text, Debug.lines and the notice's crrntTokuten. xUnit builds a new instance for
 * every test, so the constructor calls SceneBuilder.Battlefield(105) again and adds a new manager
 * and popup each time. Within a test, units are placed and time runs before orders such as
 * SetPoint are sent.
 */
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;
using static TestKit;

// M1–M4: zones, the CV's aura, reactors and the HQ pad, score and time.
public class MapControlTests
{
    /// <summary>
    /// The SepAI object carries the notice and receives the AddTokuten messages sent in M4.
    /// </summary>
    readonly GameObject sep;
    readonly customEventManager105 manager;
    readonly POP pop;

    public MapControlTests()
    {
        SceneBuilder.Battlefield(105);
        sep = GameObject.Find("SepAI");
        // The manager sits on SepAI so that Debriefing can hang the end screen on its oterObj[5].
        manager = sep.AddComponent<customEventManager105>();
        manager.intervalTime[2] = 1000;
        pop = SceneBuilder.Pop();
    }

    /// <summary>
    /// Only the text before the first '(' of HPDis is parsed, so a text such as "60(...)" yields
    /// 60.
    /// </summary>
    static float HP(movementManager mm) { return float.Parse(((string)Call(mm, "HPDis")).Split('(')[0]); }

    // SepAI's notice with its score and clock box; the support points stay out of the way.
    notice Notice(int startTsec = 0, bool timeLimit = false, bool timeGame = false, params int[] medals)
    {
        // Unless exactly three medal values are given, three zeros are passed instead.
        var n = SceneBuilder.Notice(sep, startTsec, timeLimit, medals.Length == 3 ? medals : new int[3]);
        n.timeGame = timeGame;
        n.nextSPpoint = 100000;
        return n;
    }

    // A zone of 40 x 40 at pos, with its name, point and count texts and the line prefab.
    // Triggers here sit on layer 2 (Ignore Raycast), out of the units' radar rays, as in the game's scenes.
    static zone Zone(Vector3 pos, int code = -1)
    {
        var go = new GameObject("zone", typeof(BoxCollider));
        go.GetComponent<BoxCollider>().isTrigger = true;
        go.layer = 2;
        go.transform.position = pos;
        // The collider keeps its default unit size, so this scale alone makes the footprint,
        // reaching 20 either side of pos; a unit at z 100 or z -40 is outside a zone at z 60.
        go.transform.localScale = new Vector3(40, 10, 40);
        var z = go.AddComponent<zone>();
        z.guiName = SceneBuilder.Child(go, "name", typeof(TextMesh));
        z.zonePoint = SceneBuilder.Child(go, "point", typeof(TextMesh));
        z.zoneCount = SceneBuilder.Child(go, "count", typeof(TextMesh));
        z.lineC = Host.Prefab(new GameObject("line", typeof(LineRenderer)));
        z.redColor = Color.red;
        // Without a code the zone keeps -1, as in Zone_CVLeavesWhileAnotherStays.
        z.CODE = code;
        return z;
    }

    // notice's box: the three medal thresholds, the clock, the support countdown and the score.
    static GUIText[] BoxTexts() { return GameObject.Find("noticebox(Clone)").GetComponentsInChildren(typeof(GUIText)).Cast<GUIText>().ToArray(); }

    /// <summary>
    /// Tests compare startColor or endColor across every renderer returned here.
    /// </summary>
    static LineRenderer[] Lines(zone z) { return z.GetComponentsInChildren(typeof(LineRenderer)).Cast<LineRenderer>().ToArray(); }

    /// <summary>
    /// A null result means the count text is inactive, which the tests read as no countdown
    /// running; otherwise the shown number is returned as text.
    /// </summary>
    static string Count(zone z) { var c = z.zoneCount; return c.activeSelf ? c.GetComponent<TextMesh>().text : null; }

    // A unit of a team, its leader (CV) with an ACzone aura of radius 30 when asked.
    static movementManager Unit(string tag, Vector3 pos, int team = 1, bool leader = false, bool aura = false)
    {
        var prefab = SceneBuilder.UnitPrefab(leader ? "leader" : "tank");
        var mm = prefab.GetComponent<movementManager>();
        mm.teamLeader = leader; mm.team = team;
        if (aura)
        {
            var ac = SceneBuilder.Child(prefab, "ACZoneDetector", typeof(SphereCollider), typeof(ACzone)).GetComponent<SphereCollider>();
            // With radius 30, in M2 the unit at 15 from the leader lies inside the aura and the
            // one at 100 outside.
            ac.radius = 30; ac.isTrigger = true; ac.gameObject.layer = 2;
            Host.Prefab(prefab);
        }
        return SceneBuilder.Unit(prefab, tag, pos);
    }

    /// <summary>
    /// A leader with no aura, on team 1 unless another team is given.
    /// </summary>
    static movementManager Leader(string tag, Vector3 pos, int team = 1) { return Unit(tag, pos, team, true); }

    // A reactor prefab: a small trigger the symbol generator marks.
    static GameObject ReactorPrefab()
    {
        var r = new GameObject("reactor", typeof(SphereCollider), typeof(reactor));
        r.GetComponent<SphereCollider>().isTrigger = true;
        // Radius 1.5 keeps the pick-up trigger small, so a leader must drive across the reactor's
        // spot to reach it.
        r.GetComponent<SphereCollider>().radius = 1.5f;
        r.layer = 2;
        return Host.Prefab(r);
    }

    // "HQreactorDetecter" at pos (20 x 20), whose spawn box 40 south brings reinforcements of the tank prefab.
    static reactorHQ Detector(Vector3 pos)
    {
        var go = new GameObject("HQreactorDetecter", typeof(BoxCollider), typeof(reactorHQ));
        go.GetComponent<BoxCollider>().isTrigger = true;
        go.GetComponent<BoxCollider>().size = new Vector3(20, 10, 20);
        go.transform.position = pos;
        go.layer = 2;
        var box = new GameObject("spamBox", typeof(unitSpamBox)).GetComponent<unitSpamBox>();
        // The spawn box stands 40 south of the detector and sends its units to a point 60 south.
        box.transform.position = pos + new Vector3(0, 0, -40);
        box.unit = new GameObject[8];
        // Only slots 5, 6 and 7 are filled, all with one reinforcement prefab; M3 later counts
        // three BLUE units of team 6 after a reactor is spent.
        box.unit[5] = box.unit[6] = box.unit[7] = SceneBuilder.UnitPrefab("reinforcement");
        box.Destination = new GameObject("dest").transform;
        box.Destination.position = pos + new Vector3(0, 0, -60);
        var hq = go.GetComponent<reactorHQ>();
        hq.spamBox = box.gameObject;
        return hq;
    }

    // The BLUE HQ at pos with its (closed) command pad: costs 1, 2, 3 at level 2, buttons 1–3 and close (0).
    static HQhouse_com HQ(Vector3 pos)
    {
        // The HQ is an ordinary BLUE tank unit with HQhouse_com added, so clicks reach it through
        // SendMessage.
        var house = Unit("BLUE", pos).gameObject.AddComponent<HQhouse_com>();
        var pad = new GameObject("comPad", typeof(HQcomPad));
        var p = pad.GetComponent<HQcomPad>();
        p.Acost = SceneBuilder.Child(pad, "Acost", typeof(GUIText)).guiText;
        p.Bcost = SceneBuilder.Child(pad, "Bcost", typeof(GUIText)).guiText;
        p.Ccost = SceneBuilder.Child(pad, "Ccost", typeof(GUIText)).guiText;
        p.Aicon = SceneBuilder.Child(pad, "Aicon", typeof(GUITexture)).guiTexture;
        p.Bicon = SceneBuilder.Child(pad, "Bicon", typeof(GUITexture)).guiTexture;
        p.Cicon = SceneBuilder.Child(pad, "Cicon", typeof(GUITexture)).guiTexture;
        // At level 2 button A costs 1, B 2 and C 3 reactors; with one reactor stacked M3 sees A at
        // alpha 1 and B at 0.2, and with two the third test sees only C dimmed.
        p.nanido_cost[2] = new Vector3(1, 2, 3);
        // Buttons are named btn0 to btn3 so the tests can find them as "comPad/btnN"; btnType 0
        // closes the pad.
        for (int i = 0; i < 4; i++) SceneBuilder.Child(pad, "btn" + i, typeof(HQcomPadBtn)).GetComponent<HQcomPadBtn>().btnType = i;
        pad.SetActive(false);
        house.comPad = pad;
        return house;
    }

    // The debriefing the mission opens at its end (oterObj[5] of manager 105), closed.
    Bf_end Debriefing()
    {
        // The end screen must be in place before the clock runs out, since M4 checks that it
        // appears then.
        manager.oterObj[5] = SceneBuilder.Debriefing();
        return manager.oterObj[5].GetComponent<Bf_end>();
    }

    static int BlueOfTeam(int team)
    {
        // Objects tagged BLUE without a movementManager are skipped rather than counted.
        return GameObject.FindGameObjectsWithTag("BLUE").Count(g => g.GetComponent<movementManager>() != null && g.GetComponent<movementManager>().team == team);
    }

    [Fact]
    public void M1_Zones()
    {
        var score = Notice();
        var z = Zone(new Vector3(0, 0, 60), 303);
        var mm = Leader("BLUE", Vector3.zero);
        // Sixteen seconds pass with the leader idle outside the zone, so no count shows and the
        // lines stay white.
        Host.Run(16);
        Assert.Null(Count(z));
        Assert.All(Lines(z), l => Assert.Equal(Color.white, l.startColor));
        Call(mm, "SetPoint", new Vector3(0, 0, 60), new Vector3(0, 0, 60), false, false);
        var counts = new System.Collections.Generic.List<string>();
        var colours = new System.Collections.Generic.HashSet<Color>();
        // Every 0.25 s, up to 300 times (75 s), the count text is read; each new number is kept in
        // order and each line colour seen during the count is collected.
        for (int i = 0; i < 300 && Count(z) != "1"; i++)
        {
            Host.Run(0.25f);
            if (Count(z) != null && !counts.Contains(Count(z))) counts.Add(Count(z));
            if (Count(z) != null) colours.Add(Lines(z)[0].startColor);
        }
        // The count runs from 30 down to 1, each number shown once.
        Assert.Equal(Enumerable.Range(1, 30).Reverse().Select(i => i.ToString()), counts);
        Assert.Equal(new[] { Color.blue, Color.white }.ToHashSet(), colours);
        Assert.Equal(0, score.crrntTokuten);
        // A moment after the count reaches 1 it disappears and the lines turn blue, without a
        // score yet.
        Host.Run(1.5f);
        Assert.Null(Count(z));
        Assert.All(Lines(z), l => Assert.Equal(Color.blue, l.startColor));
        Assert.Equal("zoneを占領！", pop.txt.guiText.text);
        Host.Run(3);
        Assert.All(Lines(z), l => Assert.Equal(Color.blue, l.endColor));
        // Three seconds of holding raise the score to between 20 and 30.
        Assert.InRange(score.crrntTokuten, 20, 30);
        Assert.Contains("街を制圧しました！", GUI.drawn);
    }

    [Fact]
    public void M2_ACzone()
    {
        Unit("BLUE", Vector3.zero, 2, leader: true, aura: true);
        var near = Unit("BLUE", new Vector3(15, 0, 0), 2);
        var far = Unit("BLUE", new Vector3(100, 0, 0), 2);
        var other = Unit("BLUE", new Vector3(-15, 0, 0), 3);
        Host.Run(3);
        // Each unit takes the same 20 damage; after 9 s only near, inside the aura and on the
        // leader's team 2, is back at 100, while far (100 away) and other (team 3, 15 away) stay
        // at 60.
        foreach (var mm in new[] { near, far, other }) Call(mm, "Damage", 0, 20f, 0f, Vector3.zero, null);
        Host.Run(9);
        Assert.Equal(100f, HP(near));
        Assert.Equal(60f, HP(far));
        Assert.Equal(60f, HP(other));

        // out of the aura it stops
        Call(near, "Damage", 0, 20f, 0f, Vector3.zero, null);
        // At z 80 the unit is 80 from the leader, well past the aura's radius of 30.
        Call(near, "SetPoint", new Vector3(15, 0, 80), new Vector3(15, 0, 80), false, false);
        Host.Run(15);
        Assert.Equal(60f, HP(near));
    }

    [Fact]
    public void M3_Reactors()
    {
        var score = Notice();
        var hqDetector = Detector(new Vector3(80, 0, 0));
        var hq = HQ(new Vector3(80, 0, 60));
        // The seed is set before reactorDestribute runs, so the three reactor spots repeat from
        // run to run.
        Random.seed = 9;
        var spread = new GameObject("reactors", typeof(reactorDestribute)).GetComponent<reactorDestribute>();
        spread.obj = ReactorPrefab(); spread.num = 3; spread.rng = 100;
        Host.Step();
        var reactors = GameObject.FindObjectsOfType(typeof(reactor)).Cast<reactor>().Select(r => r.transform).ToArray();
        Assert.Equal(3, reactors.Length);
        Assert.All(reactors, r => { Assert.Equal("reactor", r.name); Assert.InRange(r.position.x, 0, 99); Assert.InRange(r.position.z, 0, 99); });
        Assert.Equal(3, reactors.Select(r => r.position).Distinct().Count());

        // a BLUE leader picks one up and carries it to the HQ's detector, where it stacks and scores
        var target = reactors[0];
        // The leader starts 12 south of the reactor and is then sent 12 north of it, so its path
        // crosses the pick-up trigger.
        var mm = Leader("BLUE", target.position + new Vector3(0, 0, -12));
        Host.Run(3);
        var past = target.position + new Vector3(0, 0, 12);
        Call(mm, "SetPoint", past, past, false, false);
        // Polls for up to 15 s until the reactor is parented to something, which must be the
        // leader.
        for (int i = 0; i < 60 && target.parent == null; i++) Host.Run(0.25f);
        Assert.Equal(mm.transform, target.parent);
        Call(mm, "SetPoint", new Vector3(80, 0, 0), new Vector3(80, 0, 0), false, false);
        for (int i = 0; i < 200 && hqDetector.ReturnRnum() == 0; i++) Host.Run(0.25f);
        Assert.Equal(1, hqDetector.ReturnRnum());
        Assert.Null(target.parent);
        // The dropped reactor lies at the detector's (80, 0, 0) offset by (8, 0, -8).
        Assert.Equal(new Vector3(88, 0, -8), target.position);
        int before = score.crrntTokuten;
        Host.Run(3);
        // One stacked reactor adds 2 to 3 points over 3 s.
        Assert.InRange(score.crrntTokuten - before, 2, 3);

        // clicking the HQ opens its pad; the first button spends the reactor on reinforcements
        hq.gameObject.SendMessage("OnMouseUpAsButton");
        var pad = hq.comPad.GetComponent<HQcomPad>();
        Assert.True(pad.gameObject.activeSelf);
        // With one reactor and costs (1, 2, 3), A is shown lit with its cost and B is dimmed.
        Assert.Equal("1", pad.Acost.text);
        Assert.Equal(1f, pad.Aicon.color.a);
        Assert.Equal(0.2f, pad.Bicon.color.a);
        Host.Step();
        GameObject.Find("comPad/btn1").SendMessage("OnMouseUp");
        Assert.False(pad.gameObject.activeSelf);
        // Button 1 takes the reactor from the stack and closes the pad; a step later the reactor
        // object is gone.
        Assert.Equal(0, hqDetector.ReturnRnum());
        Host.Step();
        Assert.True(target == null);
        Host.Run(9);
        Assert.Equal(3, BlueOfTeam(6));
    }

    [Fact]
    public void M4_ScoreAndTime()
    {
        var n = Notice(3, timeLimit: true, medals: new[] { 30, 20, 10 });
        var end = Debriefing();
        Host.Step();
        var texts = BoxTexts();
        // The box lists the three medal thresholds, then the clock started at 3 s as "0:03".
        Assert.Equal(new[] { "30", "20", "10", "0:03" }, texts.Take(4).Select(t => t.text));
        sep.SendMessage("AddTokuten", 25);
        // The last text of the box shows the score.
        Assert.Equal("25", texts.Last().text);
        Host.Run(2.5f);
        Assert.Equal("0:02", texts[3].text);
        Assert.False(end.gameObject.activeSelf);
        Host.Run(3);
        // By 5.5 s the 3 s limit has run out and the debriefing is active.
        Assert.True(end.gameObject.activeSelf);
        Assert.Equal("25", end.tokuten.text);
        Assert.Equal(new[] { "30", "20", "10" }, end.tokutenmeyasu.Select(t => t.text));
        Assert.Equal(end.victory[1], end.bigTitle.text);
        // A score of 25 lies between the thresholds 20 and 30, giving the middle coin and
        // victory[1].
        Assert.Equal(new[] { false, true, false }, end.mainCoin.Select(c => c.activeSelf));
        Assert.Null(GameObject.Find("noticebox(Clone)"));
        // Points sent after the end leave the score at 25.
        sep.SendMessage("AddTokuten", 5);
        Assert.Equal(25, n.crrntTokuten);
    }

    // Rules the jobs rest on.

    [Fact]
    public void Zone_LeavingEarlyResetsTheCount()
    {
        var score = Notice();
        var z = Zone(new Vector3(0, 0, 60), 303);
        var mm = Leader("BLUE", Vector3.zero);
        Host.Run(16);
        Call(mm, "SetPoint", new Vector3(0, 0, 60), new Vector3(0, 0, 60), false, false);
        // The leader stays until the count reaches 25, then drives back out before it ends.
        for (int i = 0; i < 100 && Count(z) != "25"; i++) Host.Run(0.25f);
        Call(mm, "SetPoint", new Vector3(0, 0, 0), new Vector3(0, 0, 0), false, false);
        for (int i = 0; i < 100 && Count(z) != null; i++) Host.Run(0.25f);
        Host.Run(1);
        Assert.Null(Count(z));
        Assert.All(Lines(z), l => Assert.Equal(Color.white, l.startColor));
        Call(mm, "SetPoint", new Vector3(0, 0, 60), new Vector3(0, 0, 60), false, false);
        for (int i = 0; i < 100 && Count(z) == null; i++) Host.Run(0.25f);
        // On return the count starts over at 30 rather than going on from 25.
        Assert.Equal("30", Count(z));
        Assert.Equal(0, score.crrntTokuten);
        Assert.DoesNotContain("街を制圧しました！", GUI.drawn);
    }

    // A leader in the zone from the start holds it at once; only a BLUE hold scores, sends the code and restores its team.
    [Theory]
    [InlineData("BLUE")]
    [InlineData("RED")]
    public void Zone_HeldFromTheStart(string tag)
    {
        var score = Notice();
        var z = Zone(new Vector3(0, 0, 60), 303);
        Unit(tag, new Vector3(0, 0, 60), 2, leader: true);
        var member = Unit(tag, new Vector3(10, 0, 60), 2);
        // Four seconds with a leader inside are enough for the zone to be held without any count.
        Host.Run(4);
        bool blue = tag == "BLUE";
        Assert.Equal(blue, GUI.drawn.Contains("街を制圧しました！"));
        Call(member, "Damage", 0, 20f, 0f, Vector3.zero, null);
        Host.Run(9);
        Assert.All(Lines(z), l => Assert.Equal(blue ? Color.blue : Color.red, l.startColor));
        Assert.Null(Count(z));
        Assert.NotEqual("zoneを占領！", pop.txt.guiText.text);
        // A BLUE hold scores 80 to 120 over the 13 s; a RED one scores nothing.
        Assert.InRange(score.crrntTokuten, blue ? 80 : 0, blue ? 120 : 0);
        // Only a BLUE hold restores the member from 60 to 100.
        Assert.Equal(blue ? 100f : 60f, HP(member));
    }

    // The CV leaves a held zone while a unit of its team stays: the zone goes on (no error) and is free at the next count.
    [Fact]
    public void Zone_CVLeavesWhileAnotherStays()
    {
        var score = Notice();
        var z = Zone(new Vector3(0, 0, 60));
        var cv = Leader("BLUE", new Vector3(0, 0, 60), 2);
        Unit("BLUE", new Vector3(10, 0, 60), 2);
        Host.Run(4);
        int held = score.crrntTokuten;
        // Steps frame by frame, at most 100, until the score rises, which shows the zone is held
        // before the leader leaves.
        for (int i = 0; i < 100 && score.crrntTokuten == held; i++) Host.Step();
        Assert.True(score.crrntTokuten > held);
        // At z -40 the leader is outside the zone, which spans z 40 to 80.
        cv.transform.position = new Vector3(0, 0, -40);
        Host.Run(2);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
        Assert.All(Lines(z), l => Assert.Equal(Color.white, l.startColor));
    }

    // A RED unit or a BLUE one that does not lead leaves a reactor where it lies.
    [Theory]
    [InlineData("RED", true)]
    [InlineData("BLUE", false)]
    public void Reactor_OnlyABlueLeaderTakesIt(string tag, bool leader)
    {
        Detector(new Vector3(80, 0, 0));
        // The reactor lies at the origin, 2 up; the unit starts 10 south and is sent to z 12.
        var r = (GameObject)Object.Instantiate(ReactorPrefab(), new Vector3(0, 2, 0), Quaternion.identity);
        var mm = Unit(tag, new Vector3(0, 0, -10), 1, leader);
        Host.Run(3);
        Call(mm, "SetPoint", new Vector3(0, 0, 12), new Vector3(0, 0, 12), false, false);
        Host.Run(5);
        // The unit has passed z 5, so it crossed the reactor's spot without taking it.
        Assert.True(mm.transform.position.z > 5);
        Assert.Null(r.transform.parent);
        Assert.DoesNotContain("CV!", Debug.lines);
    }

    // Reactors brought in stack one above another; a button dearer than the stack does nothing and 0 closes the pad.
    [Fact]
    public void Reactors_StackAndThePadChecksTheirCost()
    {
        Notice();
        var detector = Detector(new Vector3(80, 0, 0));
        var hq = HQ(new Vector3(80, 0, 60));
        var prefab = ReactorPrefab();
        // Reactors at (10, 2, -5) and (30, 2, 5); each leader starts 12 west of its reactor, on
        // teams 1 and 2.
        var reactors = new[] { -5f, 5f }.Select((z, i) => (GameObject)Object.Instantiate(prefab, new Vector3(10 + 20 * i, 2, z), Quaternion.identity)).ToArray();
        foreach (var r in reactors) r.name = "reactor";
        var leaders = new[] { -5f, 5f }.Select((z, i) => Leader("BLUE", new Vector3(-2 + 20 * i, 0, z), i + 1)).ToArray();
        Host.Run(3);
        // Each leader drives due east to x 80 at its own z, passing over its reactor and into the
        // detector.
        foreach (var mm in leaders) { var to = new Vector3(80, 0, mm.transform.position.z); Call(mm, "SetPoint", to, to, false, false); }
        for (int i = 0; i < 100 && detector.ReturnRnum() < 2; i++) Host.Run(0.25f);
        Assert.Equal(2, detector.ReturnRnum());
        // The second reactor rests 1.89 above the first.
        Assert.Equal(new[] { 0f, 1.89f }, reactors.Select(r => r.transform.position.y).OrderBy(y => y).Select(y => (float)System.Math.Round(y, 2)));

        hq.gameObject.SendMessage("OnMouseUpAsButton");
        var pad = hq.comPad.GetComponent<HQcomPad>();
        // Two reactors pay for A (1) and B (2) but not C (3).
        Assert.Equal(new[] { 1f, 1f, 0.2f }, new[] { pad.Aicon, pad.Bicon, pad.Cicon }.Select(t => t.color.a));
        Host.Step();
        // Button 3 costs 3 against a stack of 2, so the pad stays open and both reactors remain.
        GameObject.Find("comPad/btn3").SendMessage("OnMouseUp");
        Assert.True(pad.gameObject.activeSelf);
        Assert.Equal(2, detector.ReturnRnum());
        GameObject.Find("comPad/btn0").SendMessage("OnMouseUp");
        Assert.False(pad.gameObject.activeSelf);
        Host.Run(2);
        Assert.Equal(2, reactors.Count(r => r != null));
        // With no reactor spent, no reinforcements of team 6 appear.
        Assert.Equal(0, BlueOfTeam(6));
    }

    // A time game shows its medal times as m:ss, its clock counts up without end, and its result is the time.
    [Fact]
    public void Notice_TimeGame()
    {
        var n = Notice(0, timeLimit: false, timeGame: true, medals: new[] { 30, 65, 125 });
        Host.Step();
        var texts = BoxTexts();
        // Medal seconds 30, 65 and 125 are shown as 0:30, 1:05 and 2:05, and the clock starts at
        // 0:00.
        Assert.Equal(new[] { "0:30", "1:05", "2:05", "0:00" }, texts.Take(4).Select(t => t.text));
        Host.Run(11.5f);
        Assert.Equal("0:10", texts[3].text);
        // tokutenEnd returns the elapsed whole seconds first, then the three medal values.
        Assert.Equal(new Vector4(11, 30, 65, 125), (Vector4)Call(n, "tokutenEnd"));
        Assert.True(GameObject.Find("noticebox(Clone)") != null);
    }
}
