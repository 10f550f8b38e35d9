/*
 * Xunit tests that build scenes by hand through SceneBuilder, Host and the helpers below, then
 * drive the game scripts the way a player would. They send mouse messages such as OnMouseDown and
 * OnMouseUp, or call script methods through Call, and advance time with Host.Step or Host.Run.
 * Results are read back from GUI text, transforms, components, Debug.lines and GUI.drawn. Almost
 * every test also checks that no logged line starts with "Error". The briefing helpers are shared:
 * Briefing builds the screen, Company finds a panel that Bf creates at runtime, and Press clicks
 * its buttons, so Company works only after the host has run Bf.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;
using static TestKit;

// B1, B2, F1–F3: the briefing, the menus, the map setup, the effects and the test-bench scripts.
public class BriefingSceneryTests
{
    /// <summary>
    /// Xunit creates a new instance for each test, so this runs before every test and each one
    /// starts from Host.Reset with a freshly built ground.
    /// </summary>
    public BriefingSceneryTests()
    {
        Host.Reset();
        SceneBuilder.Ground();
    }

    /// <summary>
    /// With no types given, the child gets a GUIText, which is why callers can write Gui(go,
    /// "mt").guiText.
    /// </summary>
    static GameObject Gui(GameObject parent, string name, params Type[] types)
    {
        return SceneBuilder.Child(parent, name, types.Length > 0 ? types : new[] { typeof(GUIText) });
    }

    // A company panel prefab: Btn holds a down and an up button per unit type, Unum five counts, the name and the total.
    static GameObject SetUnitPrefab()
    {
        // The Btn array is not created here, so setUnit must already hold at least ten Btn slots.
        // Unum is sized to seven: slots 0–4 are the per-type counts, 5 is the company name that
        // Company matches, and 6 is the "used/limit" total.
        var p = new GameObject("setUnit", typeof(GUITexture), typeof(setUnit));
        var su = p.GetComponent<setUnit>();
        su.Unum = new GameObject[7];
        // Button i controls unit type i / 2, and odd indices are the up buttons; for example, i =
        // 5 is the up button of type 2. Press inverts this mapping.
        for (int i = 0; i < 10; i++)
        {
            su.Btn[i] = Gui(p, "btn" + i, typeof(GUITexture), typeof(setUnitP));
            su.Btn[i].GetComponent<setUnitP>().Ucode = i / 2;
            su.Btn[i].GetComponent<setUnitP>().upBtn = i % 2 == 1;
        }
        for (int k = 0; k < 7; k++)
        {
            su.Unum[k] = Gui(p, "num" + k, typeof(GUIText), typeof(setUnitP));
            su.Unum[k].GetComponent<setUnitP>().txt = true;
        }
        // Briefing stores the returned prefab in b.setUnit, from which Bf builds one panel per
        // company.
        return Host.Prefab(p);
    }

    // The briefing with companies A (1 inf, 1 light) and B (2 inf), the frozen mission 105 and the HQ,
    // or else the given mission running (its manager idle) with neither.
    static Bf Briefing(int mission = 105, bool frozen = true)
    {
        // The frozen branch puts SepAI, with its mission-105 manager, inside an inactive frozenBox
        // next to an inactive enemyBase and adds the HQ. B1 then checks that starting the mission
        // un-parents SepAI and that enemyBase can be found.
        SceneBuilder.Commander();
        var sep = SceneBuilder.SepAI(mission);
        GameObject box = null;
        if (frozen)
        {
            sep.AddComponent<customEventManager105>().intervalTime[3] = 1000;
            box = new GameObject("frozenBox", typeof(frozenBox));
            sep.transform.parent = box.transform;
            sep.SetActive(false);
            Gui(box, "enemyBase", typeof(BoxCollider)).SetActive(false);
            new GameObject("HQreactorDetecter", typeof(reactorHQ));
        }
        else ((MonoBehaviour)sep.AddComponent(typeof(Bf).Assembly.GetType("customEventManager" + mission))).enabled = false;

        var go = new GameObject("Bf", typeof(GUITexture), typeof(Bf));
        var b = go.GetComponent<Bf>();
        b.missionTitle = "作戦105"; b.setumei = "敵を殲滅せよ"; b.jouken = "全滅で敗北";
        b.mt = Gui(go, "mt").guiText;
        b.costTxt = Gui(go, "cost").guiText;
        for (int i = 0; i < 5; i++)
        {
            b.unitCtxt[i] = Gui(go, "c" + i).guiText;
            b.unitLtxt[i] = Gui(go, "l" + i).guiText;
        }
        // Starting costs work out as A = 10 + 20 and B = 2 × 10, giving the "50/100" that B1
        // expects. Type 0 holds 1 + 2 = 3 of its limit of 3, which shows as "3/3".
        b.unitCost = new[] { 10, 20, 30, 40, 50 };
        b.unitLimit = new[] { 3, 2, 2, 2, 2 };
        // Index 1 gives company A's limit of 3, which B1 sees as "2/3". The companies are numbered
        // from 1, like icon and unitSpamBox.
        b.unitLimitperEachCompany = new[] { 0, 3, 5, 3, 3, 3 };
        b.iun1 = new[] { 1, 1, 0, 0, 0 };
        b.iun2 = new[] { 2, 0, 0, 0, 0 };
        b.icon[1] = new Texture2D(); b.icon[2] = new Texture2D();
        b.setUnit = SetUnitPrefab();
        b.frozenBox = box;
        // Box n sits at z = -60 × n, so company 1 spawns at -60 and company 2 at -120. These are
        // the positions B1 asserts, and every unit type spawns the same tank prefab.
        var tank = SceneBuilder.UnitPrefab("tank");
        for (int n = 1; n < 3; n++)
        {
            b.unitSpamBox[n] = new GameObject("spamBox" + n, typeof(initialUnitSpam));
            b.unitSpamBox[n].transform.position = new Vector3(0, 0, -60 * n);
            for (int u = 0; u < 5; u++) b.unitSpamBox[n].GetComponent<initialUnitSpam>().unitType[u] = tank;
        }
        // Difficulties run from 1 to 3, and diffB is indexed by level; B1 checks that the chosen
        // button turns opaque and the others drop to 0.15 alpha.
        for (int d = 1; d < 4; d++)
        {
            var btn = Gui(go, "diff" + d, typeof(GUITexture), typeof(BfBtn));
            btn.GetComponent<BfBtn>().diffLvl = d;
            b.diffB[d] = btn.guiTexture;
        }
        Gui(go, "start", typeof(GUITexture), typeof(BfBtn)).GetComponent<BfBtn>().startBtn = true;
        return b;
    }

    static setUnit Company(Bf b, string cname)
    {
        // Single throws when zero or several panels carry the name, so company names must be
        // unique. The panels exist only after Bf has run at least one frame.
        return b.GetComponentsInChildren(typeof(setUnit)).Cast<setUnit>().Single(s => s.Unum[5].guiText.text == cname);
    }

    static void Press(setUnit company, int ucode, bool up)
    {
        // This inverts the button mapping from SetUnitPrefab; for example, ucode 2 with up reaches
        // Btn[5].
        company.Btn[ucode * 2 + (up ? 1 : 0)].SendMessage("OnMouseDown");
    }

    [Fact]
    public void B1_Briefing()
    {
        var b = Briefing();
        // Half a second lets Bf fill in the texts and create the company panels before anything is
        // read.
        Host.Run(0.5f);
        Assert.Equal("作戦105", b.mt.text);
        Assert.Equal("30", b.unitCtxt[2].text);
        Assert.Equal("3/3", b.unitLtxt[0].text);
        Assert.Equal("50/100", b.costTxt.text);
        Assert.Contains("敵を殲滅せよ", GUI.drawn);
        Assert.Contains("全滅で敗北", GUI.drawn);
        var a = Company(b, "A");
        Assert.Equal("1", a.Unum[1].guiText.text);
        Assert.Equal("2/3", a.Unum[6].guiText.text);
        Assert.NotNull(Company(b, "B"));
        Assert.False(Camera.main.GetComponent<CameraRay>().SPC.activeSelf);

        // one medium tank more for A, one light tank less
        Press(a, 2, true);
        Press(a, 1, false);
        Assert.Equal("1", a.Unum[2].guiText.text);
        Assert.Equal("0", a.Unum[1].guiText.text);
        Assert.Equal("2/3", a.Unum[6].guiText.text);
        Assert.Equal("1/2", b.unitLtxt[2].text);
        Assert.Equal("60/100", b.costTxt.text);

        // difficulty 3, then start
        b.transform.Find("diff3").gameObject.SendMessage("OnMouseUp");
        Assert.Equal(1f, b.diffB[3].color.a);
        Assert.Equal(0.15f, b.diffB[2].color.a);
        b.transform.Find("start").gameObject.SendMessage("OnMouseUp");
        // One step lets the start take effect; after that, Bf's object is destroyed, and Unity's
        // overloaded == makes b compare equal to null.
        Host.Step();
        Assert.True(b == null);
        var sep = GameObject.Find("SepAI");
        Assert.NotNull(sep);
        Assert.Null(sep.transform.parent);
        Assert.NotNull(GameObject.Find("enemyBase"));
        Assert.Contains("nanido:3", Debug.lines);
        Assert.Equal(3, GameObject.Find("HQreactorDetecter").GetComponent<reactorHQ>().ReturnLVL());
        var units = GameObject.FindGameObjectsWithTag("BLUE").Select(g => g.GetComponent<movementManager>()).ToArray();
        // After the presses, A holds an infantry and a medium tank and B holds two infantry, so
        // four BLUE units appear, two per team.
        Assert.Equal(new[] { 1, 1, 2, 2 }, units.Select(u => u.teamNum()).OrderBy(t => t));
        Assert.Equal(new[] { -120f, -120f, -60f, -60f }, units.Select(u => Mathf.Round(u.transform.position.z)).OrderBy(z => z));
        Assert.True(Camera.main.GetComponent<CameraRay>().SPC.activeSelf);
        Assert.DoesNotContain("敵を殲滅せよ", GUI.drawn);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    // The start tells each mission's manager the difficulty, with no frozen box and no HQ in the scene.
    [Theory]
    [InlineData(102)] [InlineData(103)] [InlineData(104)] [InlineData(105)]
    [InlineData(106)] [InlineData(108)] [InlineData(109)] [InlineData(110)]
    public void StartTellsTheMissionItsDifficulty(int mission)
    {
        var b = Briefing(mission, false);
        // Stepping once before the press lets the scripts start; the default difficulty then
        // reaches the manager as "nanido:2".
        Host.Step();
        b.transform.Find("start").gameObject.SendMessage("OnMouseUp");
        Host.Step();
        Assert.True(b == null);
        Assert.Contains("nanido:2", Debug.lines);
        // Without the frozen box, the HQ is never created, so this log line is the expected
        // outcome rather than an error.
        Assert.Contains("HQreactorDetecter is null", Debug.lines);
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("BLUE").Length);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    static GameObject MenuBar()
    {
        // The positions that B2 asserts for the title, the description and the picture are read
        // against this inset of (-300, 100, 600, 35).
        var bar = new GameObject("bar", typeof(GUITexture), typeof(menuBar));
        var mb = bar.GetComponent<menuBar>();
        bar.guiTexture.pixelInset = new Rect(-300, 100, 600, 35);
        mb.titleL = "ミッション8"; mb.setumeiL = "橋を守れ"; mb.titlePicture = new Texture2D();
        mb.title = Gui(bar, "title"); mb.setsumei = Gui(bar, "setsumei"); mb.titlePic = Gui(bar, "pic", typeof(GUITexture));
        return bar;
    }

    [Fact]
    public void B2_Menus()
    {
        SceneBuilder.Commander();
        var item = new GameObject("mission3", typeof(GUITexture), typeof(newMenu));
        item.GetComponent<newMenu>().Snum = 3;
        var bar = MenuBar();
        // The loading prefab must appear exactly once after the host reports a level load; see the
        // end of B2.
        new GameObject("menuManage", typeof(newMenuManage)).GetComponent<newMenuManage>().loading = Host.Prefab(new GameObject("loading", typeof(GUITexture)));
        var credit = new GameObject("info", typeof(GUITexture), typeof(info));
        var panel = Gui(credit, "credits", typeof(GUITexture));
        panel.SetActive(false);
        var inf = credit.GetComponent<info>();
        inf.bf = panel; inf.title = Gui(panel, "title"); inf.setu = Gui(panel, "setu"); inf.titleS = Gui(credit, "titleS", typeof(TextMesh));
        inf.titleTxt = "クレジット"; inf.setuTxt = "制作"; inf.setuTxt2 = "制作: dralavex"; inf.hu = true;
        var close = Gui(panel, "close", typeof(GUITexture), typeof(killBtn));
        close.GetComponent<killBtn>().kill = panel;
        var bikkuri = new GameObject("bikkuri", typeof(GUITexture), typeof(bikkuriInfo));
        var hint = bikkuri.GetComponent<bikkuriInfo>().thtObj = Gui(bikkuri, "hint");
        hint.SetActive(false);
        var tip = new GameObject("tips", typeof(GUITexture), typeof(tips));
        tip.GetComponent<tips>().width = 200; tip.GetComponent<tips>().hight = 100;
        // One step runs the Start methods, which set up the offsets, insets and initial alphas
        // that are checked below.
        Host.Step();

        Assert.Equal(new Rect(-512, 284, 200, 100), tip.guiTexture.pixelInset);
        Assert.Equal("ミッション8", bar.GetComponent<menuBar>().title.guiText.text);
        Assert.Equal(new Vector2(-200, 130), bar.GetComponent<menuBar>().title.guiText.pixelOffset);
        Assert.Equal(new Vector2(175, 98), bar.GetComponent<menuBar>().setsumei.guiText.pixelOffset);
        Assert.Equal(new Rect(-300, 100, 171, 35), bar.GetComponent<menuBar>().titlePic.guiTexture.pixelInset);
        Assert.Equal(0f, item.guiTexture.color.a);
        item.SendMessage("OnMouseOver");
        Assert.Equal(1f, item.guiTexture.color.a);
        item.SendMessage("OnMouseExit");
        Assert.Equal(0f, item.guiTexture.color.a);
        bikkuri.SendMessage("OnMouseEnter");
        Assert.True(hint.activeSelf);
        bikkuri.SendMessage("OnMouseExit");
        Assert.False(hint.activeSelf);

        // the credits open and close
        Assert.Null(panel.transform.parent);
        Assert.Equal("クレジット", inf.titleS.GetComponent<TextMesh>().text);
        credit.SendMessage("OnMouseUp");
        Host.Step();
        Assert.True(panel.activeSelf);
        Assert.Contains("制作: dralavex", GUI.drawn);
        close.SendMessage("OnMouseUp");
        Host.Step();
        Assert.False(panel.activeSelf);
        Assert.DoesNotContain("制作: dralavex", GUI.drawn);

        // the menu buttons load their levels; the loading screen shows once while the host loads
        bar.SendMessage("OnMouseUp");
        item.SendMessage("OnMouseUp");
        // The bar and the item each request one level, in click order, with the item's 3 taken
        // from its Snum.
        Assert.Equal(new object[] { 8, 3 }, Application.levelsRequested);
        Assert.Contains("ミッション8", Debug.lines);
        Assert.Null(GameObject.Find("loading(Clone)"));
        // A loading screen is spawned only while Application.isLoadingLevel is true. Two steps
        // with the flag set must still leave a single clone, so it is not spawned again on each
        // frame.
        Application.isLoadingLevel = true;
        Host.Step();
        Host.Step();
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)), g => g.name == "loading(Clone)");
    }

    // A menu button whose level is not in the build loads nothing.
    [Theory]
    [InlineData(typeof(newMenu))]
    [InlineData(typeof(menuBar))]
    public void MenuButtonWithoutLevelLoadsNothing(Type script)
    {
        var button = script == typeof(menuBar) ? MenuBar() : new GameObject("mission", typeof(GUITexture), script);
        ((dynamic)button.GetComponent(script)).Snum = 9;
        // With nine levels, the valid indices are 0 to 8, so Snum 9 is out of range.
        Application.levelCount = 9;
        Host.Step();
        button.SendMessage("OnMouseUp");
        Assert.Empty(Application.levelsRequested);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    [Fact]
    public void F1_MapSetup()
    {
        // A fixed seed makes the random placement repeatable, but the assertions still check
        // ranges rather than exact positions.
        UnityEngine.Random.seed = 11;
        SceneBuilder.Commander();
        SceneBuilder.SepAI(105);
        var node = new GameObject("N1");
        var house = new GameObject("house", typeof(houseChange));
        SceneBuilder.Child(house, "default");
        var hc = house.GetComponent<houseChange>();
        hc.faceA = new Material { name = "A" }; hc.faceB = new Material { name = "B" }; hc.faceC = new Material { name = "C" };
        var map = new GameObject("map", typeof(randomMapGenerator)).GetComponent<randomMapGenerator>();
        // The Vector4 reads as (zMin, zMax, xMin, xMax): the node named N1 must land with x in
        // [-20, -10] and z in [100, 110], and objPos below is read the same way.
        map.nordPos[1] = new Vector4(100, 110, -20, -10);
        map.nordPosY = 5;
        map.obj[0] = Host.Prefab(house);
        map.objPos[0] = new Vector4(0, 50, 200, 250);
        map.objPosY[0] = 2;
        // An objNum of (3, 3) yields exactly three houses. With objRotate set, the yaw must be a
        // whole number of degrees below 180, and at least one house must actually turn.
        map.objNum[0] = new Vector2(3, 3);
        map.objRotate[0] = 1;

        var matome = new GameObject("matome", typeof(matometeRelease));
        var parked = new[] { Gui(matome, "tankA", typeof(BoxCollider)), Gui(matome, "tankB", typeof(BoxCollider)) };
        foreach (var p in parked) p.SetActive(false);
        // The trailing null entry checks that the release skips empty slots without logging an
        // error.
        matome.GetComponent<matometeRelease>().obj = new[] { parked[0], parked[1], null };
        var holder = new GameObject("holder");
        holder.transform.position = new Vector3(10, 0, 0);
        var loose = Gui(holder, "loose", typeof(detachParent));
        // The holder sits at x 10 and the local offset is 5, so detaching must keep the world
        // position at x 15.
        loose.transform.localPosition = new Vector3(5, 0, 0);
        var vane = Gui(holder, "vane", typeof(wind));
        vane.GetComponent<wind>().spd = 3;

        var tank = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "RED", new Vector3(30, 0, 30));
        var ring = tank.transform.Find("UnitSet/RNG");
        // A ring scale of 2 with RngA 60 puts the first circle point at local x 30 (60 / 2), so
        // the drawn radius stays 60 in the world.
        ring.localScale = new Vector3(2, 2, 2);
        var zoneLine = new GameObject("zone", typeof(drawZoneLine)).GetComponent<drawZoneLine>();
        // The zone is centred on (100, 0, 50) and is 60 by 40, so its corners span x 70–130 and z
        // 30–70. These are the line endpoints asserted below.
        zoneLine.transform.position = new Vector3(100, 0, 50);
        zoneLine.sizeX = 60; zoneLine.sizeZ = 40;
        zoneLine.lineC = Host.Prefab(new GameObject("line", typeof(LineRenderer)));
        Host.Run(0.2f);

        // nodes and houses placed inside their ranges, each house with one of its faces
        Assert.InRange(node.transform.position.x, -20, -10);
        Assert.InRange(node.transform.position.z, 100, 110);
        Assert.Equal(5, node.transform.position.y);
        var houses = GameObject.FindObjectsOfType(typeof(houseChange)).Cast<houseChange>().ToArray();
        Assert.Equal(3, houses.Length);
        foreach (var h in houses)
        {
            Assert.InRange(h.transform.position.x, 200, 250);
            Assert.InRange(h.transform.position.z, 0, 50);
            Assert.Equal(2, h.transform.position.y);
            float yaw = h.transform.eulerAngles.y;
            Assert.True(yaw < 180 && Mathf.Abs(yaw - Mathf.Round(yaw)) < 0.01f);
            Assert.Contains(h.transform.Find("default").renderer.material, new[] { h.faceA, h.faceB, h.faceC });
        }
        Assert.Contains(houses, h => h.transform.eulerAngles.y > 1);

        // released and detached objects, the turning vane
        foreach (var p in parked) Assert.True(p.activeInHierarchy && p.transform.parent == null);
        Assert.Null(loose.transform.parent);
        Assert.Equal(new Vector3(15, 0, 0), loose.transform.position);
        Assert.Null(vane.transform.parent);
        Assert.Equal(30f, vane.transform.eulerAngles.z, 2);

        // a unit's range ring (RngA 60), drawn in its own scale, and the four zone lines
        var circle = ring.GetComponent<LineRenderer>();
        Assert.Equal(Color.red, circle.startColor);
        Assert.Equal(21, circle.positions.Count);
        Assert.Equal(30f, circle.positions[0].x, 3);
        Assert.Equal(tank.transform.position, ring.position);
        var lines = zoneLine.GetComponentsInChildren(typeof(LineRenderer)).Cast<LineRenderer>().ToArray();
        Assert.Equal(4, lines.Length);
        Assert.Equal(new Vector3(70, 0, 30), lines[0].positions[0]);
        Assert.Equal(new Vector3(70, 0, 70), lines[0].positions[1]);
        Assert.Equal(new Vector3(130, 0, 30), lines[3].positions[0]);
        Assert.Equal(new Vector3(70, 0, 30), lines[3].positions[1]);
        Assert.Equal(new Color(1, 1, 1, 0.3f), lines[2].endColor);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    /// <summary>
    /// Each body gets a trigger sphere collider and a rigidbody, with gravity switched on only when
    /// it is asked for.
    /// </summary>
    static GameObject Body(string name, Vector3 pos, float radius, bool gravity, params Type[] types)
    {
        var go = new GameObject(name, types.Concat(new[] { typeof(SphereCollider), typeof(Rigidbody) }).ToArray());
        go.transform.position = pos;
        go.GetComponent<SphereCollider>().isTrigger = true;
        go.GetComponent<SphereCollider>().radius = radius;
        go.rigidbody.useGravity = gravity;
        return go;
    }

    /// <summary>
    /// Clones are counted by name across every Transform that FindObjectsOfType returns.
    /// </summary>
    static int Count(string name)
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name);
    }

    [Fact]
    public void F2_Effects()
    {
        var sky = new GameObject("sky", typeof(cloudGenerator)).GetComponent<cloudGenerator>();
        // Clouds spawn every 2 seconds and each lives 1 second. The counts below go from 3 clouds,
        // to 0 after a further second, and back to 3 once the next interval has passed.
        sky.cloudSPAM = true; sky.intervalTime = 2; sky.posRandom = 10;
        sky.cloud = Host.Prefab(new GameObject("cloud", typeof(cloudMove)));
        sky.cloud.GetComponent<cloudMove>().killTime = 1;
        sky.cloudSpam1 = new GameObject("c1"); sky.cloudSpam2 = new GameObject("c2"); sky.cloudSpam3 = new GameObject("c3");
        sky.cloudSpam2.transform.position = new Vector3(300, 0, 0);
        var smoke = new GameObject("smoke", typeof(selfDestruction));
        smoke.GetComponent<selfDestruction>().killSec = 1;
        var flash = new GameObject("gunfire", typeof(Light), typeof(gunfireEffect));
        flash.GetComponent<gunfireEffect>().killSec = 1;
        var hit = new GameObject("hit", typeof(AudioSource), typeof(hitEffect)).GetComponent<hitEffect>();
        hit.effect = Host.Prefab(new GameObject("blast"));
        hit.effectScale = 2; hit.DestroyTime = 1;
        var wreck = new GameObject("wreck", typeof(SphereCollider), typeof(broken)).GetComponent<broken>();
        wreck.brokeTex = new Material { name = "burnt" };
        wreck.mate = Gui(wreck.gameObject, "hull", typeof(Renderer)).transform;
        wreck.turret = Gui(wreck.gameObject, "turret", typeof(Rigidbody), typeof(SphereCollider));
        wreck.turret.transform.localPosition = new Vector3(0, 2, 0);
        var mark = new GameObject("selected", typeof(selectMarkRotate));
        var se = new GameObject("audioBox", typeof(AudioSource), typeof(playSE)).GetComponent<playSE>();
        se.fireSnd1 = new AudioClip();
        var arrow = new GameObject("arrow", typeof(Arrow));
        arrow.transform.position = new Vector3(0, 60, 0);
        arrow.transform.rotation = Quaternion.Euler(90, 0, 0);
        new GameObject("guidepth", typeof(Guidepth));
        var dj = new GameObject("dj", typeof(GUITexture), typeof(dj));
        var forest = new GameObject("forest", typeof(BoxCollider)) { tag = "Forest" };
        forest.GetComponent<BoxCollider>().isTrigger = true;
        forest.GetComponent<BoxCollider>().size = new Vector3(20, 5, 20);
        var marker = Body("destinationMaker", new Vector3(0, 1, 0), 1, false, typeof(Renderer), typeof(destinationMaker));
        marker.renderer.enabled = false;
        var bomb = Body("bomb", new Vector3(50, 8, 50), 0.5f, true, typeof(bomb)).GetComponent<bomb>();
        bomb.exp = Host.Prefab(new GameObject("explosion"));
        // GUI.depth is reset so that the later check can see a script change it to 2.
        GUI.depth = 0;

        // A single step runs every Start, so the effects, the sound, the material swap and the
        // marker are all checked before any time passes.
        Host.Step();
        Assert.Equal(6f, flash.light.intensity);
        Assert.True(hit.audio.isPlaying);
        Assert.InRange(hit.audio.pitch, 0.8f, 1.2f);
        var blast = hit.transform.Find("blast(Clone)");
        Assert.Equal(new Vector3(2, 2, 2), blast.localScale);
        Assert.True(blast.forward == Vector3.up);
        Assert.Equal(wreck.brokeTex, wreck.mate.renderer.material);
        Assert.Equal(2, GUI.depth);
        Assert.Equal(new Rect(232, -434, 362, 512), dj.guiTexture.pixelInset);
        Assert.True(marker.renderer.enabled);
        Call(se, "PlaySE");
        Assert.True(se.audio.isPlaying);
        Assert.Same(se.fireSnd1, se.audio.clip);

        // Just under half a second moves the arrow down to y 40, turns the mark to 15 degrees and
        // dims the flash to zero.
        Host.Run(0.48f);
        Assert.Equal(3, Count("cloud(Clone)"));
        var cloud = GameObject.Find("cloud(Clone)").transform.position;
        Assert.InRange(cloud.y, 50.5f, 55);
        Assert.InRange(cloud.x, -10, 20);
        Assert.Equal(15f, mark.transform.eulerAngles.y, 1);
        Assert.Equal(40f, arrow.transform.position.y, 3);
        Assert.Equal(0f, flash.light.intensity);
        Assert.True(wreck.turret.transform.position.y > 3);
        Assert.Contains("forest", Debug.lines);

        // A further second ends every object with a 1-second lifetime. The bomb falls from y 8 and
        // is replaced by an explosion near the ground close to x 50.
        Host.Run(1);
        Assert.Equal(0, Count("cloud(Clone)"));
        Assert.True(smoke == null && flash == null && hit == null);
        Assert.True(bomb == null);
        Assert.Contains("landing", Debug.lines);
        var boom = GameObject.Find("explosion(Clone)");
        Assert.InRange(boom.transform.position.y, 0, 1.5f);
        Assert.InRange(boom.transform.position.x, 40, 60);

        Host.Run(0.6f);
        Assert.Equal(3, Count("cloud(Clone)"));
        // After 3.5 more seconds, the wreck and its turret have lost their rigidbody and
        // colliders.
        Host.Run(3.5f);
        Assert.Null(wreck.turret.rigidbody);
        Assert.Null(wreck.turret.GetComponent<SphereCollider>());
        Assert.Null(wreck.GetComponent<SphereCollider>());
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    [Fact]
    public void F3_TestBenchScripts()
    {
        var runner = new GameObject("runner", typeof(Animation), typeof(animetest), typeof(changematerial));
        var shell = new GameObject("shellTest", typeof(shellTest));
        // A yaw of 90 degrees sends the shell along +x; reaching 550 in 1.1 seconds matches a
        // steady 500 per second.
        shell.transform.rotation = Quaternion.Euler(0, 90, 0);
        var mover = new GameObject("testMove", typeof(testMove));
        var ray = new GameObject("testRay", typeof(testRay)).GetComponent<testRay>();
        ray.transform.position = new Vector3(0, 10, 0);
        ray.cube = new GameObject("cube");
        var trigger = Body("SpTriger", new Vector3(500, 0, 0), 5, false, typeof(SpTriger));
        new GameObject("rock", typeof(BoxCollider)).transform.position = new Vector3(503, 0, 0);
        new GameObject("farRock", typeof(BoxCollider)).transform.position = new Vector3(600, 0, 0);
        var box = new GameObject("FormationBox", typeof(Formation));
        var dec = new GameObject("DecAI", typeof(DecAI)).GetComponent<DecAI>();
        dec.FormationBox = box;

        Host.Run(1.1f);
        Assert.Equal("run", runner.animation.lastPlayed);
        Assert.Equal(550f, shell.transform.position.x, 3);
        Assert.Equal(55f, mover.transform.position.z, 3);
        Assert.Equal(-5.5f, ray.transform.position.z, 3);
        Assert.Equal(new Vector3(0, 5.5f, 10).normalized.y * -1, ray.cube.transform.forward.y, 3);
        Assert.Contains("rock", Debug.lines);
        // Exactly one log line starts with "1.0", so that output is written once during the run.
        Assert.Single(Debug.lines, l => l.StartsWith("1.0"));

        // The trigger at x 500 has radius 5, so the rock at 503 is in reach and the rock at 600 is
        // not.
        Call(trigger.GetComponent<SpTriger>(), "SCAN");
        Assert.Contains("SpTriger", Debug.lines);
        Assert.DoesNotContain("farRock", Debug.lines);
        // Moving group 0 places the FormationBox exactly at the target point.
        Call(dec, "MoveGroupUnit", 0, new Vector3(40, 0, 40), false);
        Assert.Equal(new Vector3(40, 0, 40), box.transform.position);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }

    // The ring takes its colour from the side of the unit it belongs to.
    [Theory]
    [InlineData("BLUE", 0, 0, 1)]
    [InlineData("Untagged", 1, 1, 1)]
    public void RangeRingColourBySide(string tag, float r, float g, float b)
    {
        var unit = new GameObject("unit") { tag = tag };
        // The ring is a child of the unit, and its colour follows the parent's tag: BLUE gives
        // blue, and an untagged unit gives white.
        var ring = Gui(unit, "RNG", typeof(rngCircle));
        Host.Step();
        Call(ring.GetComponent<rngCircle>(), "RngCircle", 40);
        Assert.Equal(new Color(r, g, b, 1), ring.GetComponent<LineRenderer>().endColor);
    }

    // The buttons keep the company's limit, the limit of a unit type, the cost limit and never go below zero.
    [Theory]
    [InlineData("A", 2, true, 2, 1, "80/100")]   // company A holds 3
    [InlineData("B", 0, true, 1, 2, "50/100")]   // 3 infantry in all
    [InlineData("B", 4, true, 2, 1, "100/100")]  // a second assault gun passes the cost limit
    [InlineData("A", 2, false, 1, 0, "50/100")]  // no medium tank to take away
    public void Bf_ButtonsKeepLimits(string cname, int ucode, bool up, int presses, int count, string cost)
    {
        // For the cases above: in A, a first medium tank fills the limit of 3 (cost 80), so the
        // second press is refused. In B, a third infantry would make four of a type limited to 3.
        // In B, one assault gun reaches 100, and a second would reach 150, over the cost limit
        // even though its type limit of 2 would allow it. A down press on a count of zero leaves
        // the count at 0.
        var b = Briefing();
        Host.Run(0.2f);
        var c = Company(b, cname);
        for (int i = 0; i < presses; i++) Press(c, ucode, up);
        Assert.Equal(count.ToString(), c.Unum[ucode].guiText.text);
        Assert.Equal(cost, b.costTxt.text);
    }
}
