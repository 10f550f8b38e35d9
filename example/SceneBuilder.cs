// Builds in code the objects the scripts look up, as a Unity scene and its prefabs held them (the host's part).
using System;
using UnityEngine;

public static partial class SceneBuilder
{
    // A child at a path under parent, with a blank renderer and the given components.
    public static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        int cut = path.LastIndexOf('/');
        var go = new GameObject(path.Substring(cut + 1), components);
        go.transform.parent = cut < 0 ? parent.transform : parent.transform.Find(path.Substring(0, cut));
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        if (go.GetComponent<Renderer>() == null) go.AddComponent<Renderer>();
        return go;
    }

    // The ground every unit stands on and every click lands on.
    public static GameObject Ground()
    {
        var ground = new GameObject("Terrain", typeof(BoxCollider));
        ground.layer = 8;
        ground.tag = "ground";
        ground.GetComponent<BoxCollider>().size = new Vector3(4000, 1, 4000);
        ground.transform.position = new Vector3(0, -0.5f, 0);
        return ground;
    }

    // "PL" with its "Camera": the commander (CameraRay), the symbols and the support boxes.
    public static GameObject Commander(int supportCount = 0)
    {
        var pl = new GameObject("PL");
        pl.transform.position = new Vector3(0, 150, -150);
        var cam = Child(pl, "Camera", typeof(Camera), typeof(AudioSource), typeof(SymbolGenerator), typeof(CameraRay));
        cam.tag = "MainCamera";
        cam.transform.localRotation = Quaternion.Euler(45, 0, 0);
        var ray = cam.GetComponent<CameraRay>();
        ray.supportCount = supportCount;
        ray.tatie = new Texture2D[11]; // the portraits the messages name go up to 10
        ray.keyHelp = Host.Prefab(new GameObject("keyHelp", typeof(GUITexture)));
        ray.BFhelp = Host.Prefab(new GameObject("BFhelp", typeof(GUITexture)));
        ray.SPC = new GameObject("SPC", typeof(GUIText));
        ray.SPC.transform.parent = cam.transform;
        ray.SpS = new GameObject("SpS", typeof(SphereCollider), typeof(SpSScaner));
        ray.SpS.GetComponent<SphereCollider>().isTrigger = true;
        ray.FormationBox = new GameObject("FormationBox", typeof(Formation));
        ray.AirBox = new GameObject("AirBox");
        ray.AirBox.transform.position = new Vector3(0, 100, -1000);
        foreach (string call in new[] { "callAir", "callArt", "callPara" })
            new GameObject(call, typeof(GUITexture), typeof(callButtun)).GetComponent<callButtun>().SP = call.Substring(4).ToLower();
        var arti = Child(cam, "artiBox", typeof(Artillery), typeof(AudioSource));
        arti.GetComponent<Artillery>().Exp = Host.Prefab(new GameObject("Exp"));
        Child(arti, "artiText", typeof(TextMesh));
        Child(arti, "artiText2", typeof(TextMesh));
        Child(arti, "smoke");
        Child(arti, "RNG", typeof(rngCircle)).GetComponent<rngCircle>().UnitSet = false;
        var symbols = cam.GetComponent<SymbolGenerator>();
        symbols.tankSymbol = UnitSymbolPrefab();
        symbols.otherSymbol = Host.Prefab(new GameObject("otherSymbol", typeof(GUITexture), typeof(unitSymbol_other)));
        return pl;
    }

    // The symbol prefab SymbolGenerator gives each unit: team colour, health bar, panic, forest and leader icon.
    public static GameObject UnitSymbolPrefab()
    {
        var sym = new GameObject("unitSymbol", typeof(GUITexture), typeof(unitSymbol));
        var us = sym.GetComponent<unitSymbol>();
        for (int i = 0; i < us.CC.Length; i++) us.CC[i] = i < 6 ? Color.blue : Color.red;
        Child(sym, "panic", typeof(GUITexture), typeof(panic));
        Child(sym, "forest", typeof(GUITexture), typeof(panic));
        Child(sym, "healthBar", typeof(GUITexture), typeof(healthBarUI));
        Child(sym, "icon", typeof(GUITexture), typeof(icon));
        return Host.Prefab(sym);
    }

    // "SepAI": the mission's SeptemberAI, EventManager (with its flying camera) and notice.
    public static GameObject SepAI(int mission)
    {
        var sep = new GameObject("SepAI", typeof(SeptemberAI), typeof(EventManager));
        var sai = sep.GetComponent<SeptemberAI>();
        sai.CEMnum = mission;
        sai.spam = false;
        var fly = new GameObject("FlyingCamera", typeof(flyCameraMove)); // the name DEAD looks for to save it from a dying unit
        Child(fly, "Camera", typeof(Camera), typeof(flyCamera));
        var ratio = fly.GetComponent<flyCameraMove>().ratio;
        for (int i = 0; i < ratio.Length; i++) ratio[i] = 1;
        sep.GetComponent<EventManager>().flyCamera = fly;
        return sep;
    }

    // A shell prefab: a small trigger that flies at its target and damages what it hits.
    public static GameObject ShellPrefab(float dmg = 10, float spd = 4)
    {
        var go = new GameObject("shell", typeof(SphereCollider), typeof(shell));
        go.GetComponent<SphereCollider>().isTrigger = true;
        var sh = go.GetComponent<shell>();
        sh.dmg = dmg; sh.panic = 5; sh.spd = spd; sh.effectArea = 0;
        return Host.Prefab(go);
    }

    // The fighter-bomber of an air strike (CameraRay.FB): it flies at its target, fires its bombs (shells) and leaves.
    public static GameObject FighterBomberPrefab()
    {
        var fb = new GameObject("FB", typeof(AudioSource), typeof(fighterBomber));
        fb.tag = "BLUE";
        Child(fb, "gunPoint");
        var f = fb.GetComponent<fighterBomber>();
        f.Bomb = ShellPrefab(30, 8);
        f.fireEffect1 = Host.Prefab(new GameObject("fireEffect"));
        f.burst = 2; f.fireRate = 0.5f;
        return Host.Prefab(fb);
    }

    // The transport plane of a paradrop (CameraRay.AB, notice.AB): it flies to its beacon and drops a para, which lands as the given unit.
    public static GameObject ABPrefab(GameObject unitPrefab)
    {
        var drop = new GameObject("para", typeof(SphereCollider), typeof(Rigidbody), typeof(para));
        drop.GetComponent<SphereCollider>().isTrigger = true;
        drop.GetComponent<para>().th = unitPrefab;
        var ab = new GameObject("AB", typeof(BoxCollider), typeof(Rigidbody), typeof(AB));
        ab.GetComponent<BoxCollider>().isTrigger = true;
        ab.GetComponent<BoxCollider>().size = new Vector3(10, 4, 10);
        ab.GetComponent<Rigidbody>().isKinematic = true;
        var a = ab.GetComponent<AB>();
        a.beacon = Child(ab, "beacon", typeof(SphereCollider));
        a.beacon.GetComponent<SphereCollider>().radius = 5;
        a.beacon.GetComponent<SphereCollider>().isTrigger = true;
        a.body = Child(ab, "body").transform;
        a.para = a.para2 = Host.Prefab(drop);
        return Host.Prefab(ab);
    }

    // A unit prefab as movementManager expects it: controller, marks, radars, smoke and one turret.
    public static GameObject UnitPrefab(string name, float maxHP = 50, int range = 60, GameObject projectile = null)
    {
        var u = new GameObject(name, typeof(CharacterController), typeof(LineRenderer), typeof(AudioSource), typeof(Animation));
        u.layer = 8;
        var cc = u.GetComponent<CharacterController>();
        cc.height = 8; cc.radius = 2;
        Child(u, "UnitSet");
        Child(u, "UnitSet/RNG", typeof(rngCircle));
        Child(u, "UnitSet/destinationMaker");
        Child(u, "UnitSet/selected");
        Child(u, "UnitSet/FrontRadar", typeof(FrontRadar)).transform.localPosition = new Vector3(0, 0, 3);
        var back = Child(u, "UnitSet/BackRadar", typeof(FrontRadar));
        back.transform.localPosition = new Vector3(0, 0, -3);
        back.transform.localRotation = Quaternion.Euler(0, 180, 0);
        Child(u, "UnitSet/Radar", typeof(RADAR2));
        Child(u, "damageSmoke", typeof(ParticleSystem), typeof(damageSmoke));
        var turret = Child(u, "Turret", typeof(AudioSource), typeof(Animation), typeof(Turret));
        turret.transform.localPosition = new Vector3(0, 1, 0);
        Child(turret, "gunPoint").transform.localPosition = new Vector3(0, 0, 2);
        var t = turret.GetComponent<Turret>();
        t.projectile1 = projectile ?? ShellPrefab();
        t.fireEffect1 = Host.Prefab(new GameObject("gunfire", typeof(Light), typeof(gunfireEffect)));
        t.BasicfireRate = 1; t.turretRotateSpd = 5;
        var mm = u.AddComponent<movementManager>();
        mm.maxHP = maxHP; mm.TurretA = turret.transform; mm.RngA = range; mm.angA = 2;
        for (int i = 0; i < mm.resistance.Length; i++) mm.resistance[i] = Vector3.one;
        return Host.Prefab(u);
    }

    // A unit of the given side placed in the scene from a prefab.
    public static movementManager Unit(GameObject prefab, string tag, Vector3 pos, float yaw = 0)
    {
        var u = (GameObject)UnityEngine.Object.Instantiate(prefab, pos, Quaternion.Euler(0, yaw, 0));
        u.tag = tag;
        return u.GetComponent<movementManager>();
    }

    // The least a unit needs around it: ground, commander, SepAI and POP.
    public static void Battlefield(int mission = 105)
    {
        Host.Reset();
        Ground();
        Commander();
        SepAI(mission);
    }
}
