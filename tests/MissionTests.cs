using System;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;
using static TestKit;

// Mi1–Mi5: the mission managers' timelines, event codes, mission end and waves; SC.
public class MissionTests : IDisposable
{
    // The timelines run for minutes: coarse steps keep them short.
    readonly float step = Time.fixedDeltaTime;

    /// <summary>
    /// The field initializer for step runs before this body, so step holds the earlier fixed step.
    /// Dispose puts that value back; the 0.1 s here only applies inside this class.
    /// </summary>
    public MissionTests() { SceneBuilder.Battlefield(); Time.fixedDeltaTime = 0.1f; }

    /// <summary>
    /// Restores the fixed step so tests in other classes run at their own rate.
    /// </summary>
    public void Dispose() { Time.fixedDeltaTime = step; }

    // A code sent to the manager's SR as the triggers send it.
    static void SR(MonoBehaviour manager, int code) { Call(manager, "SR", code, null); }

    /// <summary>
    /// Reads a public field by name. A misspelt field makes GetField return null and this throws; a
    /// field of another type fails the cast.
    /// </summary>
    static GameObject[] Objects(MonoBehaviour manager, string field)
    {
        // The array itself comes back, not a copy, so writing into it changes what the manager
        // sees.
        return (GameObject[])manager.GetType().GetField(field).GetValue(manager);
    }

    static bool Shown(string text) { return GUI.drawn.Contains(text); }

    // A unit hit hard, as a shell's late-bound Damage hits it.
    static void Kill(GameObject unit) { Call(unit.GetComponent<movementManager>(), "Damage", 0, 10000, 0, unit.transform.position, null); }

    /// <summary>
    /// Looks in the children too. A unit with no trigerDie anywhere below it gives null, and
    /// reading CODE then throws.
    /// </summary>
    static int DieCode(GameObject unit) { return ((trigerDie)unit.GetComponentInChildren(typeof(trigerDie))).CODE; }

    /// <summary>
    /// These flags find only private instance fields declared on the runtime type itself. Static
    /// fields and private fields of a base class are not found, so GetValue throws.
    /// </summary>
    static T Private<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);
    }

    /// <summary>
    /// Checks done before each 0.1 s step, so it stops at most one step after the condition holds.
    /// On timeout it returns quietly, which is why callers assert afterwards.
    /// </summary>
    static void RunUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f) Host.Run(0.1f);
    }

    /// <summary>
    /// Built once for the whole class and shared by every test, so no test may change these
    /// prefabs.
    /// </summary>
    static readonly GameObject unitPrefab = SceneBuilder.UnitPrefab("unit"), wavePrefab = SceneBuilder.UnitPrefab("wave");

    static GameObject Unit(string tag, Vector3 pos) { return SceneBuilder.Unit(unitPrefab, tag, pos).gameObject; }

    // The units of a side that stand at the manager's spawners (where they put what they spawn).
    static GameObject[] Spawned(MonoBehaviour manager, string tag)
    {
        // Counts a unit when it is within 20 of any spawner. Spawners stand 100 apart, so each
        // unit matches one spawner only. Null slots in spamBox are skipped.
        return UnityEngine.Object.FindObjectsOfType(typeof(movementManager)).Cast<movementManager>()
            .Where(u => u.tag == tag && Objects(manager, "spamBox").Any(b => b != null && Vector3.Distance(b.transform.position, u.transform.position) < 20))
            .Select(u => u.gameObject).ToArray();
    }

    // The mission's scene: SepAI (CEMnum = its number) with POP and the manager, whose oterObj, spamBox and nordS
    // are as long as its scene filled them: blank objects, spawners (spamBox[i] at (100 i, 0, 300)) and the
    // units its Start orders about; a test puts in the rest it needs.
    static MonoBehaviour Manager(Type type)
    {
        // Parses the mission number from the type name, e.g. customEventManager102 gives 102. For
        // customEventManager or customEventManagerORIGINAL the parse fails and mission stays 0.
        int.TryParse(type.Name.Substring("customEventManager".Length), out int mission);
        SceneBuilder.Battlefield(mission);
        SceneBuilder.Pop();
        GameObject.Find("PL/Camera").GetComponent<CameraRay>().tatie = new Texture2D[11];
        var m = (MonoBehaviour)GameObject.Find("SepAI").AddComponent(type);
        // Every slot of the three arrays gets its own blank object, so any index up to 19 is
        // non-null. Tests then overwrite the slots they need.
        foreach (string field in new[] { "oterObj", "spamBox", "nordS" })
        {
            var objs = new GameObject[20];
            for (int i = 0; i < objs.Length; i++) objs[i] = new GameObject(field + i);
            type.GetField(field).SetValue(m, objs);
        }
        // One trigerDie prefab is shared by every spawner, so all spawned units report through the
        // same component type.
        var die = Host.Prefab(new GameObject("trigerDie", typeof(trigerDie)));
        var boxes = Objects(m, "spamBox");
        for (int i = 0; i < boxes.Length; i++)
        {
            var spam = boxes[i].AddComponent<unitSpamBox>();
            // Five copies of the same prefab, so whichever index a manager picks, the same unit
            // comes out.
            spam.unit = new[] { wavePrefab, wavePrefab, wavePrefab, wavePrefab, wavePrefab };
            spam.TD = die;
            // A spawner's destination is itself, so its units stay within Spawned's 20-unit
            // radius.
            spam.Destination = boxes[i].transform;
            // x = 100·i puts spamBox[0] at (0, 0, 300), spamBox[1] at (100, 0, 300) and so on.
            boxes[i].transform.position = new Vector3(100 * i, 0, 300);
        }
        // Only the wave managers have intervalTime. Large intervals keep waves away in tests that
        // don't want them; the Mi4 tests set 1.
        if (type.GetField("intervalTime") != null) type.GetField("intervalTime").SetValue(m, new[] { 999, 999, 999, 999 });
        var units = Objects(m, "oterObj");
        // 102's Start orders oterObj 1, 2 and 4, and 106's orders 0; the others need no units.
        // Index 2, for example, stands at (370, 0, 140).
        int[] ordered = type == typeof(customEventManager102) ? new[] { 1, 2, 4 } : type == typeof(customEventManager106) ? new[] { 0 } : new int[0];
        foreach (int i in ordered) units[i] = Unit("BLUE", new Vector3(350 + 10 * i, 0, 140));
        return m;
    }

    // The debriefing at oterObj[index], with its two buttons (go on, back to the menu).
    static Bf_end Debriefing(MonoBehaviour manager, int index)
    {
        // Puts the debriefing into the oterObj slot where the manager looks for it.
        var go = Objects(manager, "oterObj")[index] = SceneBuilder.Debriefing();
        go.transform.Find("conBtn").gameObject.AddComponent<Bf_endBtn>();
        go.transform.Find("endBtn").gameObject.AddComponent<Bf_endBtn>().endBtn = true;
        return go.GetComponent<Bf_end>();
    }

    // Mi1: each manager's Start shows its first message (OnlyMsg or a cutscene's Request2) through CameraRay.EVENTTIME at its time.
    [Theory]
    [InlineData(typeof(customEventManager), 6.0f, "Bwarsにようこそ")]
    [InlineData(typeof(customEventManager100), 3.1f, "Bwarsにようこそ。私は帝国軍のエマ少尉です")]
    [InlineData(typeof(customEventManager101), 0.1f, "このチュートリアルでは攻撃を学びます")]
    [InlineData(typeof(customEventManager102), 4.1f, "戦車隊攻撃開始！")]
    [InlineData(typeof(customEventManager103), 5.1f, "攻撃開始！帝国軍を蹴散らせ！")]
    [InlineData(typeof(customEventManager104), 5.1f, "反撃！父なる祖国の地を奪還せよ！")]
    [InlineData(typeof(customEventManager105), 5.1f, "総攻撃を開始！全部隊前進せよ！")]
    [InlineData(typeof(customEventManager107), 2.1f, "ゲーム情報を確認できます。家やコンピュータ、ユニットをクリックして下さい")]
    [InlineData(typeof(customEventManager108), 6.0f, "防御を固めて迎撃準備！")]
    [InlineData(typeof(customEventManager109), 4.0f, "攻撃開始！要塞を攻略する！")]
    [InlineData(typeof(customEventManager110), 3.0f, "クラウディアちゃん、状況は？")]
    public void Mi1_Timelines(Type type, float at, string first)
    {
        Manager(type);
        // The message must be absent 0.04 s before its time and drawn by 0.06 s after it. For 102
        // that means none at 4.06 s and shown by 4.16 s.
        Host.Run(at - 0.04f);
        Assert.False(Shown(first));
        Host.Run(0.1f);
        Assert.True(Shown(first));
    }

    // Mi3: each manager's victory and defeat codes and timeOut (called as notice calls it when the clock runs out) open
    // its debriefing: title, text, medal from notice's score, then notice and the support buttons close.
    [Theory]
    [InlineData(typeof(customEventManager102), 105, 10, false)]
    [InlineData(typeof(customEventManager102), 110, 10, true)]
    [InlineData(typeof(customEventManager103), 102, 1, true)]
    [InlineData(typeof(customEventManager103), 103, 1, false)]
    [InlineData(typeof(customEventManager103), 0, 1, false)]
    [InlineData(typeof(customEventManager104), 100, 1, true)]
    [InlineData(typeof(customEventManager104), 105, 1, false)]
    [InlineData(typeof(customEventManager104), 0, 1, false)]
    [InlineData(typeof(customEventManager105), 90, 5, true)]
    [InlineData(typeof(customEventManager105), 200, 5, false)]
    [InlineData(typeof(customEventManager105), 0, 5, false)]
    [InlineData(typeof(customEventManager106), 5, 10, false)]
    [InlineData(typeof(customEventManager106), 105, 10, true)]
    [InlineData(typeof(customEventManager106), 0, 10, false)]
    [InlineData(typeof(customEventManager108), 102, 0, true)]
    [InlineData(typeof(customEventManager108), 103, 0, false)]
    [InlineData(typeof(customEventManager108), 0, 0, false)]
    [InlineData(typeof(customEventManager109), 105, 0, true)]
    [InlineData(typeof(customEventManager109), 108, 0, false)]
    [InlineData(typeof(customEventManager109), 0, 0, false)]
    [InlineData(typeof(customEventManager110), 202, 0, false)]
    [InlineData(typeof(customEventManager110), 203, 0, true)]
    [InlineData(typeof(customEventManager110), 0, 0, false)]
    [InlineData(typeof(customEventManagerORIGINAL), 0, 1, false)]
    public void Mi3_MissionEnd(Type type, int code, int index, bool defeat)
    {
        var m = Manager(type);
        var sep = GameObject.Find("SepAI");
        var n = SceneBuilder.Notice(sep, 300, false, new[] { 300, 200, 100 });
        var bf = Debriefing(m, index);
        var units = Objects(m, "oterObj");
        if (type == typeof(customEventManager106)) units[2].transform.parent = units[0].transform;
        // Looked up now, while it is still active, because Find does not return inactive objects.
        var callAir = GameObject.Find("callAir");
        Host.Run(1);
        // A score of 250 lies between the marks 300 and 200, so a victory shows medal 1
        // (victory[1], mainCoin[1]). A defeat shows victory[4] instead.
        Call(n, "AddTokuten", 250);
        // Code 0 stands for the clock running out; every other code goes through SR.
        if (code == 0) Call(m, "timeOut");
        else SR(m, code);
        // Some managers open the debriefing only after a delay, hence the long wait. The extra
        // half second lets its text be drawn.
        RunUntil(() => bf.gameObject.activeSelf, 45);
        Host.Run(0.5f);
        Assert.True(bf.gameObject.activeSelf);
        Assert.Equal(defeat ? bf.titleDefeat : bf.title, bf.subTitle.text);
        Assert.True(Shown(defeat ? bf.setumeiDefeat : bf.setumei));
        Assert.Equal(defeat ? bf.victory[4] : bf.victory[1], bf.bigTitle.text);
        Assert.Equal(!defeat, bf.mainCoin[1].activeSelf);
        Assert.Equal(defeat, bf.endPic.texture == bf.defeatPic);
        Assert.Equal("250", bf.tokuten.text);
        Assert.False(callAir.activeSelf);
    }

    // Mi1: a cutscene (102's Start) flies the camera to its targets, shows its line and gives the camera back;
    // the Start's move orders drive the tanks on.
    [Fact]
    public void Mi1_CutsceneTakesAndReturnsCamera()
    {
        var m = Manager(typeof(customEventManager102));
        var units = Objects(m, "oterObj");
        var fly = GameObject.Find("SepAI").GetComponent<EventManager>().flyCamera.GetComponent<flyCameraMove>();
        // Measured before the run, so the tank must get more than 10 closer to (396, 0, 160) while
        // the cutscene plays.
        float before = Vector3.Distance(units[2].transform.position, new Vector3(396, 0, 160));
        // Just past the 4.1 s message time, while the camera is on its first target.
        Host.Run(4.2f);
        Assert.Same(units[2], fly.tgt);
        Assert.True(fly.transform.Find("Camera").gameObject.activeSelf);
        Assert.True(Shown("戦車隊攻撃開始！"));
        Host.Run(6);
        Assert.Null(fly.tgt);
        Assert.False(Shown("戦車隊攻撃開始！"));
        Assert.True(Vector3.Distance(units[2].transform.position, new Vector3(396, 0, 160)) < before - 10);
        Host.Run(2);
        Assert.Same(units[4], fly.tgt);
        Assert.True(Shown("反撃…"));
    }

    // Mi1: the attack missions lock air and artillery support at their start and free both a minute in.
    [Theory]
    [InlineData(typeof(customEventManager103))]
    [InlineData(typeof(customEventManager104))]
    [InlineData(typeof(customEventManagerORIGINAL))]
    public void Mi1_SupportLockedForAMinute(Type type)
    {
        Manager(type);
        var ray = GameObject.Find("PL/Camera").GetComponent<CameraRay>();
        // Locked at 0.3 s and still locked at 60 s, free by 60.5 s: the release falls within that
        // half second.
        Host.Run(0.3f);
        Assert.True(Private<bool>(ray, "AirLock") && Private<bool>(ray, "ArtLock"));
        Host.Run(59.7f);
        Assert.True(Private<bool>(ray, "AirLock") && Private<bool>(ray, "ArtLock"));
        Host.Run(0.5f);
        Assert.False(Private<bool>(ray, "AirLock") || Private<bool>(ray, "ArtLock"));
    }

    // Mi1: 106's Start sets its three spawners going (RED, reporting deaths as 101) and sends the car out.
    [Fact]
    public void Mi1_StartSpawnsAndOrders()
    {
        var m = Manager(typeof(customEventManager106));
        var car = Objects(m, "oterObj")[0];
        // Switched off first, so the assertion shows that Start turns the car back on.
        car.SetActive(false);
        Host.Run(10.5f);
        Assert.True(car.activeSelf);
        Assert.True(car.transform.position.z < 140 - 10);
        var spawned = Spawned(m, "RED");
        Assert.Equal(3, spawned.Length);
        Assert.All(spawned, u => Assert.Equal(101, DieCode(u)));
    }

    // Mi2: a BLUE unit driven into a trigerEnter sends code 2 to mission 100's SR: the arrow goes, the south spawner
    // sends two BLUE units (the first registered as UL[1]), the cutscene flies to it, and the arrow points on.
    [Fact]
    public void Mi2_EventCodes()
    {
        var m = Manager(typeof(customEventManager100));
        var arrow = Objects(m, "oterObj")[0];
        var tank = Unit("BLUE", Vector3.zero);
        var trigger = new GameObject("trigerEnter", typeof(BoxCollider), typeof(trigerEnter));
        trigger.GetComponent<BoxCollider>().isTrigger = true;
        trigger.GetComponent<BoxCollider>().size = new Vector3(20, 10, 20);
        // With size 20 the trigger spans z 30 to 50, and the drive to z 60 crosses it.
        trigger.transform.position = new Vector3(0, 0, 40);
        trigger.GetComponent<trigerEnter>().detectBlue = true;
        trigger.GetComponent<trigerEnter>().CODE = 2;
        Host.Run(1);
        Call(tank.GetComponent<movementManager>(), "SetPoint", new Vector3(0, 0, 60), new Vector3(0, 0, 60), false, false);
        // The trigger destroys itself once it has sent its code, so its disappearance marks the
        // send.
        RunUntil(() => trigger == null, 15);
        Assert.True(trigger == null);
        Assert.False(arrow.activeSelf);
        float sent = Time.time;
        RunUntil(() => Shown("南から援軍が到着しました"), 6);
        // Precision 0 rounds both values, so any delay that rounds to 5 s passes.
        Assert.Equal(5, Time.time - sent, 0);
        var reinforcements = Spawned(m, "BLUE");
        Assert.Equal(2, reinforcements.Length);
        Assert.Contains(GameObject.Find("SepAI").GetComponent<EventManager>().flyCamera.GetComponent<flyCameraMove>().tgt, reinforcements);
        RunUntil(() => arrow.activeSelf, 10);
        Assert.Equal(14, Time.time - sent, 0);
        Assert.Equal(new Vector3(424, 300, 205), arrow.transform.position);
        // The next line is drawn one frame after the arrow comes back.
        Host.Step();
        Assert.True(Shown("ドラックして軽戦車３両を選択して次の場所に移動しましょう"));
    }

    // Mi2: the managers count some codes before they act (101 waits for both infantry squads, code 102).
    [Fact]
    public void Mi2_CodesCountedBeforeActing()
    {
        var m = Manager(typeof(customEventManager101));
        Host.Run(1);
        SR(m, 102);
        // A single 102 must not move the timeline over the 60 frames that follow.
        for (int i = 0; i < 60; i++) { Host.Step(); Assert.False(Shown("敵の戦車隊が北より迫っています")); }
        SR(m, 102);
        float sent = Time.time;
        RunUntil(() => Shown("敵の戦車隊が北より迫っています"), 6);
        Assert.Equal(5, Time.time - sent, 0);
    }

    // Mi2: trigerEnemy sends its code once no RED unit has stood in it for 10 s (here 101's code 104).
    [Fact]
    public void Mi2_TrigerEnemySendsWhenClear()
    {
        var m = Manager(typeof(customEventManager101));
        var red = Unit("RED", new Vector3(0, 0, 100));
        var trigger = new GameObject("trigerEnemy", typeof(SphereCollider), typeof(trigerEnemy));
        trigger.GetComponent<SphereCollider>().isTrigger = true;
        trigger.GetComponent<SphereCollider>().radius = 30;
        trigger.transform.position = new Vector3(0, 0, 100);
        trigger.GetComponent<trigerEnemy>().CODE = 104;
        // After 12 s with the RED unit inside, the trigger must still be waiting.
        Host.Run(12);
        Assert.True(trigger != null);
        Kill(red);
        RunUntil(() => red == null, 2);
        float gone = Time.time;
        RunUntil(() => trigger == null, 12);
        // Timed from the unit's destruction: the trigger goes 10 s after the last RED unit left
        // it.
        Assert.Equal(10, Time.time - gone, 0);
        Host.Run(3.2f);
        Assert.True(Shown("ひゃー"));
    }

    // Mi2: 110's code 2 holds the mysterious weapon, then (HOLDON(false)) lets it go, brings the reinforcements
    // and starts the next wave from spamBox[1].
    [Fact]
    public void Mi2_HoldReleasedThenReinforcementsAndWave()
    {
        var m = Manager(typeof(customEventManager110));
        var units = Objects(m, "oterObj");
        // The weapon sits in oterObj[3] with holdOn set, so the test can see HOLDON(false) clear
        // it.
        var weapon = units[3] = Unit("RED", new Vector3(800, 0, 800));
        weapon.GetComponent<movementManager>().holdOn = true;
        foreach (int i in new[] { 9, 10, 11 }) units[i] = Unit("BLUE", new Vector3(440 + 10 * i, 0, 470));
        // Switched off so the test can see the reinforcements come on.
        units[8].SetActive(false);
        Host.Run(1);
        SR(m, 2);
        RunUntil(() => units[8].activeSelf, 110);
        Assert.True(units[8].activeSelf);
        Assert.True(weapon.GetComponent<movementManager>().holdOn);
        Host.Run(3.1f);
        Assert.False(weapon.GetComponent<movementManager>().holdOn);
        Assert.Equal("援軍到着！", GameObject.Find("POP").GetComponent<POP>().txt.guiText.text);
        // The reinforcement banner comes before any wave; the single RED unit appears 8.2 s later,
        // at spamBox[1].
        Assert.Empty(Spawned(m, "RED"));
        Host.Run(8.2f);
        var wave = Assert.Single(Spawned(m, "RED"));
        Assert.Equal(101, DieCode(wave));
        Assert.True(Vector3.Distance(wave.transform.position, Objects(m, "spamBox")[1].transform.position) < 20);
    }

    // Mi3: 102's code 405 (counted twice before the enemy falls back) leaves its victory (105) to open the debriefing.
    [Fact]
    public void Mi3_VictoryAfterCode405()
    {
        var m = Manager(typeof(customEventManager102));
        SceneBuilder.Notice(GameObject.Find("SepAI"), 300, false, new[] { 300, 200, 100 });
        var bf = Debriefing(m, 10);
        Host.Run(1);
        // Two 405s come before the victory code, as the enemy's fall-back needs.
        SR(m, 405);
        SR(m, 405);
        SR(m, 105);
        RunUntil(() => bf.gameObject.activeSelf, 10);
        Assert.True(bf.gameObject.activeSelf);
        Assert.Equal(bf.title, bf.subTitle.text);
    }

    // Mi2: the managers bring their medium tanks (two BLUE from spamBox[12]) on the fifth code 405 only, not again on the sixth.
    [Theory]
    [InlineData(typeof(customEventManager102))]
    [InlineData(typeof(customEventManager104))]
    [InlineData(typeof(customEventManager106))]
    [InlineData(typeof(customEventManager108))]
    public void Mi2_SecondWaveOnce(Type type)
    {
        var m = Manager(type);
        Host.Run(1);
        // All six codes in the same frame. The log line must appear once, and 17 s later only the
        // two medium tanks stand at the spawners.
        for (int i = 0; i < 6; i++) SR(m, 405);
        Assert.Equal(1, Debug.lines.Count(l => l == "2nd wave all dead"));
        Host.Run(17);
        Assert.Equal(2, Spawned(m, "BLUE").Length);
    }

    // Mi3: the debriefing's buttons: "go on" closes it, "end" goes back to the menu (level 0).
    [Fact]
    public void Mi3_DebriefButtons()
    {
        var m = Manager(typeof(customEventManager104));
        SceneBuilder.Notice(GameObject.Find("SepAI"), 300, false, new[] { 300, 200, 100 });
        var bf = Debriefing(m, 1);
        Host.Run(1);
        SR(m, 105);
        Host.Run(0.5f);
        Assert.True(Shown(bf.setumei));
        bf.endBtn.SendMessage("OnMouseUp");
        // The end button requests level 0 as soon as it is released.
        Assert.Equal(0, Application.loadedLevelRequested);
        bf.conBtn.SendMessage("OnMouseUp");
        // The destroy takes effect on the next frame; after that the component compares equal to
        // null.
        Host.Step();
        Assert.True(bf == null);
        Assert.False(Shown(bf.setumei));
    }

    // Mi3: the medal goes by notice's score against its three marks, or in a timed game by the clock (lower is better).
    [Theory]
    [InlineData(350, false, 0)]
    [InlineData(50, false, -1)]
    [InlineData(0, true, 0)]
    public void Mi3_Medal(int score, bool timeGame, int medal)
    {
        var m = Manager(typeof(customEventManager104));
        // In a timed game the marks rise (100, 200, 300) because a lower time is better.
        var n = SceneBuilder.Notice(GameObject.Find("SepAI"), timeGame ? 90 : 300, false, timeGame ? new[] { 100, 200, 300 } : new[] { 300, 200, 100 });
        n.timeGame = timeGame;
        var bf = Debriefing(m, 1);
        bf.timeGame = timeGame;
        Host.Run(1);
        Call(n, "AddTokuten", score);
        Call(m, "timeOut");
        Host.Run(0.5f);
        // 350 reaches the 300 mark, giving medal 0. 50 is below 100, so no coin shows and the
        // title is victory[3].
        for (int i = 0; i < 3; i++) Assert.Equal(i == medal, bf.mainCoin[i].activeSelf);
        Assert.Equal(bf.victory[medal < 0 ? 3 : medal], bf.bigTitle.text);
        Assert.Matches(timeGame ? "^9[0-9]秒$" : "^" + score + "$", bf.tokuten.text);
    }

    // Mi4: the wave managers call a wave every 3 s (intervalTime 1) while fewer than nextWave they sent are alive,
    // stop at nextWave, and call again when trigerDie reports deaths (101).
    [Theory]
    [InlineData(typeof(customEventManager103))]
    [InlineData(typeof(customEventManager104))]
    [InlineData(typeof(customEventManager105))]
    [InlineData(typeof(customEventManager108))]
    [InlineData(typeof(customEventManager109))]
    [InlineData(typeof(customEventManagerORIGINAL))]
    public void Mi4_WaveDirector(Type type)
    {
        var m = Manager(type);
        // With 1 s intervals the waves come quickly enough to count inside the 45 s cap.
        type.GetField("intervalTime").SetValue(m, new[] { 1, 1, 1, 1 });
        Func<int> waves = () => Debug.lines.Count(l => l == "Add unit");
        int called = -1;
        // Runs in 6 s chunks until the wave count stops rising (and is not zero) or 45 s pass. The
        // starting value of -1 forces a first pass.
        for (float t = 0; t < 45 && (called != waves() || called == 0); t += 6)
        {
            called = waves();
            Host.Run(6);
        }
        Assert.InRange(called, 3, 7);
        var spawned = Spawned(m, "RED");
        Assert.NotEmpty(spawned);
        Assert.All(spawned, u => Assert.Equal(101, DieCode(u)));
        // Five deaths reported through 101 must bring exactly one more wave within 3.5 s.
        for (int i = 0; i < 5; i++) SR(m, 101);
        Host.Run(3.5f);
        Assert.Equal(called + 1, waves());
    }

    // Mi4: 108's hard wave of three (its third variant) counts the three it sends.
    [Fact]
    public void Mi4_HardWaveCountsWhatItSends()
    {
        var m = Manager(typeof(customEventManager108));
        Call(m, "Nanido", 3);
        Host.Run(1);
        UnityEngine.Random.seed = 13; // its roll comes to 3
        Call(m, "Spam");
        Host.Run(16);
        Assert.Equal(3, Spawned(m, "RED").Length);
        Assert.Equal(3, Private<int>(m, "totalSpam"));
    }

    // Mi4: waves come only from the spawners still standing: 105 skips the spawners whose base is destroyed (its
    // trigerDie reports 103), 109 drops a spawner on its code (106, 107, 109); each loss lowers nextWave.
    [Theory]
    [InlineData(typeof(customEventManager105), 10)]
    [InlineData(typeof(customEventManager109), 6)]
    public void Mi4_OnlyStandingSpawnersSend(Type type, int nextWave)
    {
        var m = Manager(type);
        var units = Objects(m, "oterObj");
        if (type == typeof(customEventManager105))
            for (int i = 1; i < 4; i++) SceneBuilder.DieCode(units[i] = Unit("RED", new Vector3(100 * i, 0, 500)), 103);
        Host.Run(1);
        if (type == typeof(customEventManager105))
            for (int i = 1; i < 4; i++) Kill(units[i]);
        else
            foreach (int code in new[] { 106, 107, 109 }) SR(m, code);
        Host.Run(1.5f);
        Assert.Equal(nextWave, (int)type.GetField("nextWave").GetValue(m));
        type.GetField("intervalTime").SetValue(m, new[] { 1, 1, 1, 1 });
        // 109 needs the longer wait before its first wave comes.
        Host.Run(type == typeof(customEventManager109) ? 22 : 12);
        var spawned = Spawned(m, "RED");
        Assert.NotEmpty(spawned);
        // Only spamBox[0], at (0, 0, 300), is left standing, so every wave must come from there.
        Assert.All(spawned, u => Assert.True(Vector3.Distance(u.transform.position, new Vector3(0, 0, 300)) < 20));
    }

    // Mi5: SC.AD counts its calls and activates its target on the third.
    [Fact]
    public void Mi5_SC()
    {
        var tgt = new GameObject("tgt");
        tgt.SetActive(false);
        var sc = new GameObject("SC").AddComponent<SC>();
        sc.tgt = tgt;
        // One frame lets SC start before the first AD reaches it.
        Host.Step();
        sc.gameObject.SendMessage("AD");
        sc.gameObject.SendMessage("AD");
        Assert.False(tgt.activeSelf);
        sc.gameObject.SendMessage("AD");
        Assert.True(tgt.activeSelf);
    }
}
