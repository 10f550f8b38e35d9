// Mission 105, the wave defence, built in code as its Unity scene held it (the host's part).
// BLUE holds a town at the centre with a few tanks and its HQ; four RED bases stand around it. The mission's
// manager (customEventManager105) sends a wave of five from a base that still stands whenever fewer than
// nextWave RED units are alive; the waves drive along route nodes (nord) into the town.
using UnityEngine;

public static partial class SceneBuilder
{
    // The four RED bases (oterObj[0..3]), each with its spawner (spamBox[0..3]) a little towards the town.
    public static readonly Vector3[] Bases105 =
    {
        new Vector3(0, 0, 300), new Vector3(300, 0, 0), new Vector3(-300, 0, 0), new Vector3(210, 0, 210),
    };

    // Where the BLUE units of mission 105 stand at the start: the HQ in the town's middle, tanks around it.
    public static readonly Vector3[] Blue105 =
    {
        new Vector3(0, 0, 0), new Vector3(30, 0, 30), new Vector3(-30, 0, 30), new Vector3(30, 0, -30), new Vector3(-30, 0, -30),
    };

    // The whole scene of mission 105: waves every waveInterval seconds (at the manager's difficulty 2), and a clock
    // that ends the mission (notice's time-out, a win if the HQ still stands) after missionSeconds.
    // Returns the manager; the rest is found by name as the scripts find it.
    public static customEventManager105 Mission105(int waveInterval = 10, int missionSeconds = 90)
    {
        Host.Reset();
        Ground();
        Commander();
        var sep = SepAI(105);
        Notice(sep, startSeconds: missionSeconds, timeLimit: true, medals: new[] { 300, 200, 100 });
        Pop();
        var manager = sep.AddComponent<customEventManager105>();
        manager.intervalTime = new[] { waveInterval * 2, waveInterval * 3 / 2, waveInterval, waveInterval * 2 / 3 };

        // The route: a road node on each base's way in sends the wave on to the town node, which holds it there.
        Node("N_town", Vector3.zero, null);
        var shell = ShellPrefab(12, 4);
        GameObject[] red =
        {
            WithSpeed(UnitPrefab("redLightTank", maxHP: 40, range: 70, projectile: ShellPrefab(8, 4)), 12),
            WithSpeed(UnitPrefab("redAPC", maxHP: 45, range: 55, projectile: ShellPrefab(6, 4)), 11),
            WithSpeed(UnitPrefab("redTank", maxHP: 60, range: 80, projectile: shell), 9),
            WithSpeed(UnitPrefab("redHeavyTank", maxHP: 90, range: 90, projectile: ShellPrefab(16, 4)), 7),
        };
        var die = Host.Prefab(new GameObject("trigerDie", typeof(trigerDie)));
        var baseUnit = UnitPrefab("redBase", maxHP: 200, range: 90, projectile: shell);
        baseUnit.GetComponent<movementManager>().holdOn = true;
        baseUnit.GetComponent<movementManager>().moveFwdSpd = 0;
        for (int i = 0; i < Bases105.Length; i++)
        {
            Vector3 inward = -Bases105[i].normalized;
            float yaw = Quaternion.LookRotation(inward).eulerAngles.y;
            var road = Node("N_road" + i, Bases105[i] * 0.5f, "N_town");

            // oterObj[i]: the base, a RED command vehicle that stays put; its loss (code 103) thins the waves.
            var b = Unit(baseUnit, "RED", Bases105[i], yaw);
            DieCode(b.gameObject, 103);
            manager.oterObj[i] = b.gameObject;

            // spamBox[i]: the spawner in front of it, sending what it spawns to the road node.
            var box = new GameObject("spamBox" + i, typeof(unitSpamBox));
            box.transform.position = Bases105[i] + inward * 20;
            box.transform.rotation = Quaternion.Euler(0, yaw, 0);
            var spam = box.GetComponent<unitSpamBox>();
            spam.unit = (GameObject[])red.Clone();
            spam.TD = die;
            spam.Destination = road.transform;
            manager.spamBox[i] = box;
        }

        // oterObj[5]: the debriefing, hidden until the mission ends.
        manager.oterObj[5] = Debriefing();

        // BLUE: the HQ (its loss, code 90, loses the mission) and four tanks around it, facing out.
        var hq = WithSpeed(UnitPrefab("blueHQ", maxHP: 120, range: 70, projectile: ShellPrefab(10, 4)), 6);
        var tank = UnitPrefab("blueTank", maxHP: 90, range: 100, projectile: ShellPrefab(14, 4));
        for (int i = 0; i < Blue105.Length; i++)
        {
            float yaw = i == 0 ? 0 : Quaternion.LookRotation(Blue105[i]).eulerAngles.y;
            var u = Unit(i == 0 ? hq : tank, "BLUE", Blue105[i], yaw);
            if (i == 0) DieCode(u.gameObject, 90);
        }
        return manager;
    }

    static GameObject WithSpeed(GameObject unitPrefab, float speed)
    {
        unitPrefab.GetComponent<movementManager>().moveFwdSpd = speed;
        return unitPrefab;
    }

    // A trigerDie under a unit: when the unit dies it sends its code to the mission's manager.
    public static trigerDie DieCode(GameObject unit, int code)
    {
        var td = new GameObject("trigerDie", typeof(trigerDie));
        td.transform.parent = unit.transform;
        td.transform.localPosition = Vector3.zero;
        var t = td.GetComponent<trigerDie>();
        t.CODE = code;
        return t;
    }

    // A route node: a trigger named "N..." tagged STEALTH (as SearchNord looks for them); a RED unit entering it is
    // sent on to the node named next, or holds where it is when there is none.
    public static nord Node(string name, Vector3 pos, string next)
    {
        var n = new GameObject(name, typeof(SphereCollider), typeof(nord));
        n.tag = "STEALTH";
        n.transform.position = pos;
        var c = n.GetComponent<SphereCollider>();
        c.isTrigger = true;
        c.radius = 12;
        var nd = n.GetComponent<nord>();
        nd.AnID = next;
        nd.AnP = next == null ? 0 : 100;
        return nd;
    }

    // notice on SepAI: the mission clock and score, with the HUD pieces it clones (blank placeholders).
    public static notice Notice(GameObject sep, int startSeconds, bool timeLimit, int[] medals)
    {
        var n = sep.AddComponent<notice>();
        n.tText = Host.Prefab(new GameObject("tText", typeof(GUIText)));
        n.tText2 = Host.Prefab(new GameObject("tText2", typeof(GUIText)));
        n.tText3 = Host.Prefab(new GameObject("tText3", typeof(GUIText)));
        n.tBkg = Host.Prefab(new GameObject("tBkg", typeof(GUITexture)));
        n.tBkg2 = Host.Prefab(new GameObject("tBkg2", typeof(GUITexture)));
        n.leftBK = Host.Prefab(new GameObject("leftBK", typeof(GUITexture)));
        for (int i = 0; i < n.medal.Length; i++) n.medal[i] = Host.Prefab(new GameObject("medal" + i, typeof(GUITexture)));
        n.noticebox = Host.Prefab(new GameObject("noticebox"));
        n.tokutenmeyasu = medals;
        n.startTsec = startSeconds;
        n.timeLimit = timeLimit;
        n.timeStart = true;
        n.abInterval = n.boInterval = 999;
        return n;
    }

    // "POP": the pop-up line, with its background and text children.
    public static POP Pop()
    {
        var go = new GameObject("POP", typeof(AudioSource), typeof(POP));
        var p = go.GetComponent<POP>();
        p.bkg = Child(go, "bkg", typeof(GUITexture));
        p.txt = Child(go, "txt", typeof(GUIText));
        return p;
    }

    // The debriefing (Bf_end) of mission 105, inactive until the manager ends the mission.
    public static GameObject Debriefing()
    {
        var go = new GameObject("Bf_end", typeof(GUITexture), typeof(Bf_end));
        var b = go.GetComponent<Bf_end>();
        b.victory = new[] { "Gold: the town stands", "Silver: the town stands", "Bronze: the town stands", "The town stands", "Defeat: the town is lost" };
        b.title = "Mission 105 accomplished";
        b.setumei = "The waves are beaten off and the town is held.";
        b.titleDefeat = "Mission 105 failed";
        b.setumeiDefeat = "The HQ is lost.";
        b.bigTitle = Child(go, "bigTitle", typeof(GUIText)).GetComponent<GUIText>();
        b.subTitle = Child(go, "subTitle", typeof(GUIText)).GetComponent<GUIText>();
        b.tokuten = Child(go, "tokuten", typeof(GUIText)).GetComponent<GUIText>();
        for (int i = 0; i < b.tokutenmeyasu.Length; i++)
            b.tokutenmeyasu[i] = Child(go, "tokutenmeyasu" + i, typeof(GUIText)).GetComponent<GUIText>();
        for (int i = 0; i < b.mainCoin.Length; i++) b.mainCoin[i] = Child(go, "mainCoin" + i, typeof(GUITexture));
        b.toku = Child(go, "toku", typeof(GUIText));
        b.endPic = go.GetComponent<GUITexture>();
        b.defeatPic = new Texture2D(1, 1);
        b.conBtn = Child(go, "conBtn", typeof(GUITexture));
        b.endBtn = Child(go, "endBtn", typeof(GUITexture));
        go.SetActive(false);
        return go;
    }
}
