/*
 * These xUnit tests drive the commander's controls through a scripted host: each step sets the
 * pointer, buttons or keys, advances frames with Host.Step or Host.Run, then reads back unit
 * transforms, symbol insets, GUI draw lists and debug lines. Private helpers turn world points
 * into screen pointer positions and build click, drag and symbol-click sequences from single
 * frames, so the order of Input changes and Host steps inside them decides what the scripts see.
 * Script methods with no typed signature are reached by name through UnityRuntimeServices.Invoke.
 * Every test starts from the battlefield the constructor builds, and several change prefabs before
 * spawning units so the clones pick up those changes.
 */
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;
using static TestKit;

// P1–P4: the commander's selection, orders, symbols, HUD and cameras, driven by the pointer, the buttons and the keys.
public class CommanderTests
{
    /// <summary>
    /// Built per test instance; some tests add components to this prefab before calling Unit, so
    /// only units spawned afterwards carry them.
    /// </summary>
    readonly GameObject tank = SceneBuilder.UnitPrefab("tank");

    /// <summary>
    /// xUnit constructs a new instance for each test, so every test starts on a freshly built
    /// battlefield.
    /// </summary>
    public CommanderTests() { SceneBuilder.Battlefield(); }

    /// <summary>
    /// Spawns a clone of the tank prefab with the given tag at ground height zero and returns its
    /// movementManager.
    /// </summary>
    movementManager Unit(string tag, float x, float z) { return SceneBuilder.Unit(tank, tag, new Vector3(x, 0, z)); }

    /// <summary>
    /// Drops the height so ground positions can be compared no matter how high a unit or marker
    /// sits.
    /// </summary>
    static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }
    /// <summary>
    /// Checks distance rather than each axis, so the tolerance is a radius; the failure message
    /// shows both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance) { Assert.True((expected - actual).magnitude <= tolerance, expected + " != " + actual); }
    /// <summary>
    /// Rebuilds the colour with alpha 1, so a tinted GUITexture compares equal to a pure colour
    /// whatever its transparency.
    /// </summary>
    static Color Rgb(Color c) { return new Color(c.r, c.g, c.b); }

    // The pointer over a world point for a frame.
    static void Hover(Vector3 world)
    {
        // Projects the world point through the main camera, so the pointer lands wherever that
        // point appears on screen.
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Host.Step();
    }

    // A left click there: pointer over the point, button down one frame, up the next.
    static void Click(Vector3 world)
    {
        // Sequence: a hover frame with the button up, a frame with it down, a frame with it up, so
        // scripts see press and release on separate frames.
        Hover(world);
        Input.SetButton("Fire1", true);
        Host.Step();
        Input.SetButton("Fire1", false);
        Host.Step();
    }

    // A left drag from one ground point to another.
    static void Drag(Vector3 from, Vector3 to)
    {
        // The pointer rests at the start point with the button up for one frame before the press.
        Hover(from);
        Input.SetButton("Fire1", true);
        Host.Step();
        // This hover frame runs with the button still held, so the pointer moves to the end point
        // during the drag; the release and one extra frame follow.
        Hover(to);
        Input.SetButton("Fire1", false);
        Host.Step();
        Host.Step();
    }

    // A key pressed one frame and released the next (the scripts act on key up).

    // A click on a unit's symbol as the host delivers it: the pointer enters it, the button goes down on it and up, the pointer leaves.
    static void ClickSymbol(GameObject symbol)
    {
        // Insets are offsets from the screen centre, so half the screen size is added to get the
        // pointer position over the symbol's middle.
        Rect inset = symbol.guiTexture.pixelInset;
        Input.mousePosition = new Vector3(inset.center.x + Screen.width / 2, inset.center.y + Screen.height / 2, 0);
        // Mouse messages are sent by hand in the order enter, over, down; the button state is set
        // before OnMouseDown so the handler sees it pressed.
        symbol.SendMessage("OnMouseEnter");
        symbol.SendMessage("OnMouseOver");
        Input.SetButton("Fire1", true);
        symbol.SendMessage("OnMouseDown");
        Host.Step();
        Input.SetButton("Fire1", false);
        Host.Step();
        symbol.SendMessage("OnMouseExit");
        Host.Step();
    }

    /// <summary>
    /// The unit's destination marker, a child under UnitSet, whose position is where the unit is
    /// shown heading.
    /// </summary>
    static Vector3 Mark(movementManager mm) { return mm.transform.Find("UnitSet/destinationMaker").position; }

    [Fact]
    public void P1_Select()
    {
        var mm = Unit("BLUE", 0, 0);
        // Half a second lets the new unit finish starting up and get its symbol before it is
        // clicked.
        Host.Run(0.5f);
        Click(mm.transform.position);
        Assert.True(mm.ShowSelected());
        // With the unit selected, hovering the ground is enough to show and place its destination
        // marker there, before any order is given.
        Hover(new Vector3(30, 0, 40));
        Assert.True(mm.transform.Find("UnitSet/destinationMaker").gameObject.activeSelf);
        Near(new Vector3(30, 0, 40), Flat(Mark(mm)), 0.01f);
    }

    [Fact]
    public void P2_Order()
    {
        var mm = Unit("BLUE", 0, 0);
        Host.Run(0.5f);
        Click(mm.transform.position);
        Click(new Vector3(30, 0, 40));
        Assert.False(mm.ShowSelected());
        Host.Run(6);
        Near(new Vector3(30, 0, 40), Flat(mm.transform.position), 5.5f);
        // Atan2(30, 40) gives yaw measured from +z towards +x, about 36.87 degrees, checked to
        // whole degrees.
        Assert.Equal(Mathf.Atan2(30, 40) * Mathf.Rad2Deg, mm.transform.eulerAngles.y, 0);
    }

    [Fact]
    public void P3_SymbolsAndHud()
    {
        // Changing the symbol prefab's CC before the unit spawns makes team 2 units expect green
        // on the symbol, selection ring, marker and path line.
        GameObject.Find("PL/Camera").GetComponent<SymbolGenerator>().tankSymbol.GetComponent<unitSymbol>().CC[2] = Color.green;
        var mm = Unit("BLUE", 0, 0);
        mm.team = 2;
        var red = Unit("RED", 40, 60);
        red.team = 7;
        Host.Run(1.5f);
        GameObject sym = mm.rtrnSymbol(), redSym = red.rtrnSymbol();
        Assert.NotNull(sym);
        Assert.Equal(Color.red, Rgb(redSym.guiTexture.color));
        Assert.Equal(Color.green, Rgb(sym.guiTexture.color));
        Assert.Equal(Color.green, mm.transform.Find("UnitSet/selected").renderer.material.color);
        Assert.Equal(Color.green, mm.transform.Find("UnitSet/destinationMaker").renderer.material.color);
        Assert.Equal(Color.green, mm.GetComponent<LineRenderer>().startColor);

        // SetPoint takes the point twice and two false flags; here it sends the unit towards z =
        // 40 without any pointer input.
        UnityRuntimeServices.Invoke(mm, "SetPoint", new object[] { new Vector3(0, 0, 40), new Vector3(0, 0, 40), false, false }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(mm, "Damage", new object[] { 0, 20, 0, mm.transform.position, null }, typeof(MonoBehaviour));
        Host.Run(1);
        Vector3 screen = Camera.main.WorldToScreenPoint(mm.transform.position + Vector3.up * 10);
        Rect inset = sym.guiTexture.pixelInset;
        Assert.True(mm.transform.position.z > 5);
        // The symbol sits 10 units above the unit on screen, with its inset x 16 pixels left of
        // that projected point.
        Assert.Equal(screen.x - Screen.width / 2 - 16, inset.x, 1);
        Assert.Equal(screen.y - Screen.height / 2, inset.y, 1);
        Rect bar = sym.transform.Find("healthBar").guiTexture.pixelInset;
        // The health bar is expected at 32 × 30 / 50 = 19.2 pixels wide after the 20 passed to
        // Damage, placed 4 pixels below the symbol.
        Assert.Equal(32 * 30f / 50f, bar.width, 2);
        Assert.Equal(inset.y - 4, bar.y, 1);

        // OnlyMsg is expected to draw its text on the next frame and have it gone after one more
        // second.
        UnityRuntimeServices.Invoke(GameObject.Find("SepAI").GetComponent("EventManager"), "OnlyMsg", new object[] { "敵襲！", 1, 0 }, typeof(MonoBehaviour));
        Host.Step();
        Assert.Contains("敵襲！", GUI.drawn);
        Host.Run(1);
        Assert.DoesNotContain("敵襲！", GUI.drawn);
    }

    [Fact]
    public void P4_Cameras()
    {
        // Clearing PlayerPrefs keeps a speed stored by another test from changing FPSWalker's
        // movement here.
        PlayerPrefs.DeleteAll();
        GameObject pl = GameObject.Find("PL");
        pl.AddComponent<CharacterController>();
        pl.AddComponent<FPSWalker>();
        var mm = Unit("BLUE", 0, 0);
        GameObject fly = GameObject.Find("SepAI").GetComponent<EventManager>().flyCamera;
        for (int i = 0; i < 20; i++) fly.GetComponent<flyCameraMove>().ratio[i] = 1;
        Host.Run(0.5f);

        Input.SetKey("w", true);
        Host.Run(0.5f);
        Input.SetKey("w", false);
        // W held for half a second is expected to carry PL exactly 100 units forward along z at
        // fixed height 150.
        Near(new Vector3(0, 150, -50), pl.transform.position, 0.01f);
        Input.SetAxis("Mouse ScrollWheel", 1);
        Host.Step();
        // One frame of scroll wheel at 1 lowers PL by 10 units, from 150 to 140.
        Assert.Equal(140, pl.transform.position.y, 3);
        Press("tab");
        Assert.True(Camera.main.orthographic);
        // Tab switches the main camera to an orthographic view pitched down 80 degrees.
        Assert.Equal(80, Camera.main.transform.eulerAngles.x, 2);

        // Request2 takes a message and up to four target and duration pairs plus a final number;
        // here only the unit is given, for 1 second.
        UnityRuntimeServices.Invoke(GameObject.Find("SepAI").GetComponent("EventManager"), "Request2", new object[] { "見ろ", mm.gameObject, 1, null, 0, null, 0, null, 0, 0 }, typeof(MonoBehaviour));
        Host.Step();
        Transform cam = fly.transform.Find("Camera");
        Assert.True(cam.gameObject.activeInHierarchy);
        Assert.Same(mm.transform, fly.transform.parent);
        // A dot product of at least 0.999 means the camera faces within about 2.6 degrees of the
        // point one unit above the target.
        Assert.InRange(Vector3.Dot(cam.forward, (mm.transform.position + Vector3.up - cam.position).normalized), 0.999f, 1.001f);
        Assert.Contains("見ろ", GUI.drawn);
        Host.Run(1);
        // After another second the one-second cutscene is over and its camera is off.
        Assert.False(cam.gameObject.activeInHierarchy);
    }

    // P1: a box drag selects the BLUE units inside it, ten at most; the pointer then shows their formation slots, 15 apart.
    [Fact]
    public void BoxDragSelectsUpToTenIntoFormation()
    {
        // Eleven units spaced 10 apart from x = -50 to 50, all inside the drag box, so the cap of
        // ten is what leaves one out.
        var inside = Enumerable.Range(0, 11).Select(i => Unit("BLUE", -50 + 10 * i, 0)).ToArray();
        var outside = Unit("BLUE", 0, 80);
        // The RED unit at z = 15 is inside the box too; only the BLUE tag makes a unit selectable.
        var red = Unit("RED", 0, 15);
        Host.Run(0.5f);
        Drag(new Vector3(-70, 0, -20), new Vector3(70, 0, 30));
        var chosen = inside.Where(u => u.ShowSelected()).ToArray();
        Assert.Equal(10, chosen.Length);
        Assert.False(outside.ShowSelected());
        Assert.False(red.ShowSelected());
        Hover(new Vector3(0, 0, -60));
        // Slots are ordered by x before comparing neighbours, since selection order is not
        // asserted.
        var slots = chosen.Select(u => Flat(Mark(u))).OrderBy(v => v.x).ToArray();
        for (int i = 1; i < slots.Length; i++) Assert.Equal(15, (slots[i] - slots[i - 1]).magnitude, 2);
        // The average of the slots must equal the hovered point, so the formation is centred on
        // the pointer.
        Near(new Vector3(0, 0, -60), slots.Aggregate(Vector3.zero, (a, b) => a + b) / slots.Length, 0.01f);
        Assert.False(outside.transform.Find("UnitSet/destinationMaker").gameObject.activeSelf);
    }

    // P1: Left Shift and a click on a unit, or on its symbol, selects the BLUE units around it that share its symbol type.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ShiftSelectsSameSymbolType(bool onSymbol)
    {
        var a = Unit("BLUE", -20, 0);
        var b = Unit("BLUE", 20, 0);
        var other = Unit("BLUE", 0, 40);
        // A different symbol type keeps this unit out of the shift-selection although it is close
        // to the clicked unit.
        other.unitSymbolType = 3;
        Host.Run(0.5f);
        Input.SetKey("left shift", true);
        if (onSymbol) ClickSymbol(a.rtrnSymbol()); else Click(a.transform.position);
        // Shift is released and one more frame run before checking, so selection must persist
        // after the modifier goes up.
        Input.SetKey("left shift", false);
        Host.Step();
        Assert.True(a.ShowSelected());
        Assert.True(b.ShowSelected());
        Assert.False(other.ShowSelected());
    }

    // P1/P2: a selected unit attacks the RED unit clicked, or the one whose symbol is clicked (after being selected through its own symbol).
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ClickOnEnemyAttacksIt(bool onSymbols)
    {
        var mm = Unit("BLUE", 0, 0);
        // The RED unit is 100 units ahead along z, so an attack order must turn the unit towards
        // +z.
        var red = Unit("RED", 0, 100);
        Host.Run(0.5f);
        if (onSymbols) ClickSymbol(mm.rtrnSymbol()); else Click(mm.transform.position);
        Assert.True(mm.ShowSelected());
        if (onSymbols) ClickSymbol(red.rtrnSymbol()); else Click(red.transform.position);
        Host.Run(2);
        Assert.False(mm.ShowSelected());
        // After 2 seconds the unit has advanced part way, between 8 and 30 along z, not reached
        // the RED unit.
        Assert.InRange(mm.transform.position.z, 8, 30);
        // DeltaAngle maps 360 to 0, so a heading of 0 or 360 passes as facing +z.
        Assert.Equal(0, Mathf.DeltaAngle(0, mm.transform.eulerAngles.y), 0);
    }

    // P2: a box-selected group drives into its formation slots around the clicked point.
    [Fact]
    public void GroupMovesIntoFormationSlots()
    {
        var group = new[] { Unit("BLUE", -20, 0), Unit("BLUE", 0, 0), Unit("BLUE", 20, 0) };
        Host.Run(0.5f);
        Drag(new Vector3(-40, 0, -20), new Vector3(40, 0, 20));
        Click(new Vector3(0, 0, 50));
        Host.Run(5);
        // Units keep their left-to-right order in the formation: starting at x = -20, 0 and 20,
        // they end near x = -15, 0 and 15 on z = 50.
        for (int i = 0; i < 3; i++) Near(new Vector3(-15 + 15 * i, 0, 50), Flat(group[i].transform.position), 5.5f);
    }

    // P2: after a box selection is cancelled, a click on another unit selects it alone, and the next ground click moves only it.
    [Fact]
    public void SingleSelectAfterCancelledBoxMovesOnlyThatUnit()
    {
        var group = new[] { Unit("BLUE", -20, 0), Unit("BLUE", 20, 0) };
        var mm = Unit("BLUE", 0, 60);
        Host.Run(0.5f);
        Drag(new Vector3(-40, 0, -20), new Vector3(40, 0, 20));
        // J cancels the box selection, so the following unit click must not add to it.
        Press("j");
        Click(mm.transform.position);
        Assert.False(group[1].ShowSelected());
        Click(new Vector3(30, 0, 60));
        Host.Run(5);
        Near(new Vector3(30, 0, 60), Flat(mm.transform.position), 5.5f);
        // The other units must stay within half a unit of where they started, so the order reached
        // only the clicked unit.
        Near(new Vector3(20, 0, 0), Flat(group[1].transform.position), 0.5f);
    }

    // P2: K raises the selected unit; Space and a click drives it back to the point without turning.
    [Fact]
    public void KRaisesAndSpaceClickBacksUp()
    {
        var mm = Unit("BLUE", 0, 0);
        Host.Run(0.5f);
        Click(mm.transform.position);
        float y = mm.transform.position.y;
        Press("k");
        Assert.Equal(y + 1, mm.transform.position.y, 3);
        Assert.Contains("up!", Debug.lines);
        Input.SetKey("space", true);
        // With Space held the order is given with the click; the unit must reach z = -30 behind it
        // while its heading stays at 0.
        Click(new Vector3(0, 0, -30));
        Input.SetKey("space", false);
        Host.Run(5);
        Near(new Vector3(0, 0, -30), Flat(mm.transform.position), 5.5f);
        Assert.Equal(0, Mathf.DeltaAngle(0, mm.transform.eulerAngles.y), 0);
    }

    // P2: E halts the selected unit where it stands.
    [Fact]
    public void EHaltsSelectedUnit()
    {
        var mm = Unit("BLUE", 0, 0);
        Host.Run(0.5f);
        Click(mm.transform.position);
        Click(new Vector3(0, 0, 80));
        Host.Run(1);
        Click(mm.transform.position);
        Press("e");
        Vector3 stop = mm.transform.position;
        // After a second of driving towards z = 80 the unit has moved past z = 2, so the halt is
        // checked mid-move.
        Assert.True(stop.z > 2);
        Host.Run(1);
        Near(stop, mm.transform.position, 0.01f);
        Assert.False(mm.ShowSelected());
    }

    // P2: J or a right click cancels the selection: the next ground click moves nothing.
    [Theory]
    [InlineData("j")]
    [InlineData("Fire2")]
    public void CancelDeselects(string input)
    {
        var mm = Unit("BLUE", 0, 0);
        Host.Run(0.5f);
        Click(mm.transform.position);
        Hover(new Vector3(30, 0, 30));
        Assert.True(mm.transform.Find("UnitSet/destinationMaker").gameObject.activeSelf);
        if (input == "j") Press("j");
        else { Input.SetButton(input, true); Host.Step(); Input.SetButton(input, false); Host.Step(); }
        Assert.False(mm.ShowSelected());
        // Cancelling also hides the marker that the earlier hover showed.
        Assert.False(mm.transform.Find("UnitSet/destinationMaker").gameObject.activeSelf);
        Vector3 at = mm.transform.position;
        // The same ground point that would have been the order now must leave the unit within 0.01
        // of where it stood.
        Click(new Vector3(30, 0, 30));
        Host.Run(1);
        Near(at, mm.transform.position, 0.01f);
    }

    static GameObject SmokeShellPrefab()
    {
        // The barrier gets a range circle child and a TextMesh timer that the countdown writes to.
        var baria = new GameObject("smokeBaria", typeof(smokeBaria));
        SceneBuilder.Child(baria, "RNG", typeof(rngCircle));
        baria.GetComponent<smokeBaria>().timer = SceneBuilder.Child(baria, "timer", typeof(TextMesh));
        var shell = new GameObject("smokeshell", typeof(SphereCollider), typeof(Rigidbody), typeof(smokeshell));
        // A kinematic Rigidbody on the trigger sphere lets it raise trigger events while its
        // script, not physics, moves it.
        shell.GetComponent<SphereCollider>().isTrigger = true;
        shell.GetComponent<Rigidbody>().isKinematic = true;
        var s = shell.GetComponent<smokeshell>();
        s.spd = 1; s.hormingRotateSpd = 0.2f; s.smokeBaria = Host.Prefab(baria);
        return Host.Prefab(shell);
    }

    // P2: B fires smoke where the pointer is, in range and once per cool-down; the shell lands and its barrier counts down.
    [Fact]
    public void BFiresSmoke()
    {
        // The smoke launcher goes on the tank prefab before the unit spawns, so this unit's clone
        // carries it.
        tank.AddComponent<smokeFire>().Sshell = SmokeShellPrefab();
        var mm = Unit("BLUE", 0, 0);
        Host.Run(0.5f);
        Click(mm.transform.position);
        // A target 100 units away is refused with "cantfire", and that attempt also drops the
        // selection.
        Hover(new Vector3(0, 0, 100));
        Press("b");
        Assert.Contains("cantfire", Debug.lines);
        Assert.False(mm.ShowSelected());
        Click(mm.transform.position);
        // A point about 36 units away, sqrt(20² + 30²), is accepted and logs "fire".
        Hover(new Vector3(20, 0, 30));
        Press("b");
        Assert.Contains("fire", Debug.lines);
        Host.Run(1.5f);
        GameObject baria = GameObject.Find("smokeBaria(Clone)");
        Assert.NotNull(baria);
        Near(new Vector3(20, 0, 30), Flat(baria.transform.position), 4);
        Assert.Null(GameObject.Find("smokeshell(Clone)"));
        Host.Run(2);
        // Two seconds after landing the barrier's timer text reads 8.
        Assert.Equal("8", baria.transform.Find("timer").GetComponent<TextMesh>().text);
        Click(mm.transform.position);
        Press("b");
        // The third press falls inside the cool-down, so exactly one "fire" line exists in the
        // log.
        Assert.Single(Debug.lines, "fire");
    }

    // P3: the leader icon, the forest and panic marks sit by the symbol; the symbol goes when its unit dies.
    [Fact]
    public void SymbolMarksAndEnd()
    {
        SceneBuilder.Pop();
        GameObject prefab = GameObject.Find("PL/Camera").GetComponent<SymbolGenerator>().tankSymbol;
        Texture2D leader = new Texture2D(), panicked = new Texture2D(), outOfZone = new Texture2D();
        // Distinct textures are put on the prefab's icon and panic slots so the test can tell
        // which slot each mark shows.
        prefab.transform.Find("icon").GetComponent<icon>().wr[1] = leader;
        prefab.transform.Find("panic").GetComponent<panic>().tex[2] = panicked;
        prefab.transform.Find("panic").GetComponent<panic>().tex[4] = outOfZone;
        var mm = Unit("BLUE", 0, 0);
        mm.teamLeader = true;
        Host.Run(0.5f);
        GameObject sym = mm.rtrnSymbol();
        Transform ic = sym.transform.Find("icon"), pa = sym.transform.Find("panic"), fo = sym.transform.Find("forest");
        Assert.True(ic.gameObject.activeSelf);
        Assert.Same(leader, ic.guiTexture.texture);
        // The leader icon's inset x sits 25 pixels left of the symbol's centre, which is inset x +
        // 16.
        Assert.Equal(sym.guiTexture.pixelInset.x + 16 - 25, ic.guiTexture.pixelInset.x, 2);
        // At 4.2 seconds in the panic mark shows slot 4's texture while the forest mark stays
        // hidden.
        Host.Run(3.7f);
        Assert.True(pa.gameObject.activeSelf);
        Assert.Same(outOfZone, pa.guiTexture.texture);
        Assert.False(fo.gameObject.activeSelf);

        UnityRuntimeServices.Invoke(mm, "Forest", new object[] { new GameObject("forest") }, typeof(MonoBehaviour));
        // Damage's third argument is 60 here; two seconds later the panic mark shows slot 2's
        // texture.
        UnityRuntimeServices.Invoke(mm, "Damage", new object[] { 0, 1, 60, mm.transform.position, null }, typeof(MonoBehaviour));
        Host.Run(2);
        Assert.True(fo.gameObject.activeSelf);
        Assert.Same(panicked, pa.guiTexture.texture);
        // Panic and forest marks sit 9 pixels either side of the symbol centre, each shifted 8
        // left of its own offset.
        Assert.Equal(sym.guiTexture.pixelInset.x + 16 - 9 - 8, pa.guiTexture.pixelInset.x, 2);
        Assert.Equal(sym.guiTexture.pixelInset.x + 16 + 9 - 8, fo.guiTexture.pixelInset.x, 2);

        UnityRuntimeServices.Invoke(mm, "Damage", new object[] { 0, 100, 0, mm.transform.position, null }, typeof(MonoBehaviour));
        Host.Run(1.5f);
        // Unity's overloaded equality makes destroyed objects compare equal to null, so both unit
        // and symbol are checked as removed.
        Assert.True(mm == null);
        Assert.True(sym == null);
    }

    // P3: an aircraft gets its other symbol from SymbolGenerator, which follows it on screen.
    [Fact]
    public void OtherSymbolFollowsAircraft()
    {
        // The "(Clone)" name matters: the symbol created for it is found by this name plus "_sym".
        var plane = new GameObject("FB(Clone)");
        plane.transform.position = new Vector3(0, 60, 0);
        Texture2D planeIcon = new Texture2D();
        GameObject.Find("PL/Camera").GetComponent<SymbolGenerator>().otherSymbol.GetComponent<unitSymbol_other>().icon[4] = planeIcon;
        Host.Step();
        // Arguments are the object, the icon index 4, alpha 0.7 and a height of 5 above the object
        // for the symbol.
        UnityRuntimeServices.Invoke(GameObject.Find("PL/Camera").GetComponent("SymbolGenerator"), "GenerateOtherSymbol", new object[] { plane, 4, 0.7f, 5 }, typeof(MonoBehaviour));
        GameObject sym = GameObject.Find("FB(Clone)_sym");
        Assert.Same(planeIcon, sym.guiTexture.texture);
        Assert.Equal(0.7f, sym.guiTexture.color.a, 3);
        plane.transform.position = new Vector3(50, 60, 40);
        Host.Step();
        Vector3 screen = Camera.main.WorldToScreenPoint(plane.transform.position + Vector3.up * 5);
        // After the plane moves the symbol follows on the next frame, its inset x 32 pixels left
        // of the projected point.
        Assert.Equal(screen.x - Screen.width / 2 - 32, sym.guiTexture.pixelInset.x, 1);
        Assert.Equal(screen.y - Screen.height / 2, sym.guiTexture.pixelInset.y, 1);
    }

    // P3: CameraRay's OnGUI draws the briefing, debriefing and credit texts it is given, until told to stop; H toggles the help.
    [Fact]
    public void GuiTextsAndHelp()
    {
        var ray = GameObject.Find("PL/Camera").GetComponent<CameraRay>();
        Host.Step();
        Press("h");
        // H toggles keyHelp on, and a second H turns it off again.
        Assert.True(ray.keyHelp.activeSelf);
        Press("h");
        Assert.False(ray.keyHelp.activeSelf);

        UnityRuntimeServices.Invoke(ray, "BF", new object[] { "作戦説明", "勝利条件" }, typeof(MonoBehaviour));
        // Once a briefing is set, H shows BFhelp with the briefing texts instead of keyHelp.
        Press("h");
        Assert.Contains("作戦説明", GUI.drawn);
        Assert.Contains("勝利条件", GUI.drawn);
        Assert.True(ray.BFhelp.activeSelf);
        Assert.False(ray.keyHelp.activeSelf);
        // BF with "end" stops the briefing text from being drawn, while BFEND's own text takes
        // over.
        UnityRuntimeServices.Invoke(ray, "BF", new object[] { "end", null }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(ray, "BFEND", new object[] { "作戦成功" }, typeof(MonoBehaviour));
        Host.Step();
        Assert.DoesNotContain("勝利条件", GUI.drawn);
        Assert.Contains("作戦成功", GUI.drawn);
        UnityRuntimeServices.Invoke(ray, "BFEND", new object[] { "end" }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(ray, "CREDIT", new object[] { "制作" }, typeof(MonoBehaviour));
        Host.Step();
        // After BFEND gets "end", only the credit text is drawn on the frame.
        Assert.Equal(new[] { "制作" }, GUI.drawn);
        UnityRuntimeServices.Invoke(ray, "CREDIT", new object[] { "" }, typeof(MonoBehaviour));
        Host.Step();
        Assert.Empty(GUI.drawn);
    }

    // B1/S2: when the briefing ends to a random track, artillery called while the track plays still calls its cutscene.
    [Fact]
    public void ArtilleryWhileBriefingTrackPlays()
    {
        var ray = GameObject.Find("PL/Camera").GetComponent<CameraRay>();
        // One support call and five tracks of 60 seconds set up the artillery call while a
        // briefing track plays.
        ray.supportCount = 1;
        ray.musicLength = new[] { 60, 60, 60, 60, 60 };
        var h1 = SceneBuilder.Unit(SceneBuilder.UnitPrefab("howitzer"), "BLUE", new Vector3(-30, 0, -100));
        var h2 = SceneBuilder.Unit(SceneBuilder.UnitPrefab("howitzer"), "BLUE", new Vector3(30, 0, -100));
        Host.Step();
        Call(ray, "BF", "作戦説明", "勝利条件");
        Host.Run(3.1f);
        Call(ray, "BF", "end", null);
        Call(ray, "AddArt", h1.gameObject);
        Call(ray, "AddArtB", h2.gameObject);
        Hover(new Vector3(60, 0, 60));
        // Q with the pointer on the target, then a click there, calls the artillery; the log must
        // hold no "Error:" lines.
        Press("q");
        Click(new Vector3(60, 0, 60));
        Host.Run(0.5f);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error:"));
        // The cutscene camera must end up parented to the first howitzer, the one added through
        // AddArt.
        Assert.Same(h1.transform, GameObject.Find("SepAI").GetComponent<EventManager>().flyCamera.transform.parent);
    }

    // P3: POP shows its banner for 8 seconds, or until POPDelete when it has no limit.
    [Fact]
    public void PopBanner()
    {
        POP pop = SceneBuilder.Pop();
        Host.Step();
        // The banner is expected up at once without a frame step.
        UnityRuntimeServices.Invoke(pop, "POPtext", new object[] { "敵空挺の降下！ ", 2 }, typeof(MonoBehaviour));
        Assert.True(pop.txt.activeSelf);
        Assert.Equal("敵空挺の降下！ ", pop.txt.guiText.text);
        // It is still shown at 7.9 seconds and gone at 8.1, so it lasts 8 seconds; the 2 passed
        // does not set that time.
        Host.Run(7.9f);
        Assert.True(pop.bkg.activeSelf);
        Host.Run(0.2f);
        Assert.False(pop.bkg.activeSelf);
        Assert.False(pop.txt.activeSelf);
        UnityRuntimeServices.Invoke(pop, "POPtext_Nolimit", new object[] { "Hでヘルプ", 0 }, typeof(MonoBehaviour));
        Host.Run(9);
        Assert.True(pop.txt.activeSelf);
        // POPDelete hides the unlimited banner immediately, with no frame step.
        UnityRuntimeServices.Invoke(pop, "POPDelete", new object[0], typeof(MonoBehaviour));
        Assert.False(pop.txt.activeSelf);
    }

    static GameObject Walker()
    {
        // Clears stored preferences first so FPSWalker starts from its default speed, then gives
        // PL the controller it needs.
        PlayerPrefs.DeleteAll();
        GameObject pl = GameObject.Find("PL");
        pl.AddComponent<CharacterController>();
        pl.AddComponent<FPSWalker>();
        return pl;
    }

    /// <summary>
    /// Holds the key for the given number of frames, then runs one release frame, so key-up
    /// handlers also fire.
    /// </summary>
    static void Hold(string key, int frames)
    {
        Input.SetKey(key, true);
        for (int i = 0; i < frames; i++) Host.Step();
        Input.SetKey(key, false);
        Host.Step();
    }

    // P4: the arrows set the speed kept in PlayerPrefs, Z/X turn, F/G pitch, the screen edge scrolls, L goes home; in the top-down view C zooms and a click still picks a unit.
    [Fact]
    public void FPSWalkerKeys()
    {
        GameObject pl = Walker();
        Transform cam = pl.transform.Find("Camera");
        var mm = Unit("BLUE", 0, 0);
        Host.Run(0.5f);
        Hold("up", 3);
        // Three frames of the up arrow store 230 as the speed in PlayerPrefs.
        Assert.Equal(230, PlayerPrefs.GetInt("speed"));
        var next = new GameObject("nextPL", typeof(CharacterController), typeof(FPSWalker));
        Host.Step();
        // A new FPSWalker reads the stored speed, showing the value persists between walkers.
        Assert.Equal(230, next.GetComponent<FPSWalker>().speed, 0);
        Object.Destroy(next);
        Press("l");
        Near(new Vector3(0, 150, -150), pl.transform.position, 0.01f);

        Hold("z", 5);
        // Five frames of Z turn PL to -10 degrees of yaw; X then turns it back before the pitch
        // keys.
        Assert.Equal(-10, Mathf.DeltaAngle(0, pl.transform.eulerAngles.y), 2);
        Hold("x", 5);
        Hold("f", 5);
        Assert.Equal(50, cam.eulerAngles.x, 2);
        Hold("g", 5);
        Input.mousePosition = new Vector3(5, 300, 0);
        for (int i = 0; i < 6; i++) Host.Step();
        Input.mousePosition = new Vector3(500, 300, 0);
        Host.Step();
        // Six frames at the left edge move PL by speed / 60 per frame: -230 / 60 × 6 = -23 along
        // x.
        Assert.Equal(-230f / 60 * 6, pl.transform.position.x, 1);

        Press("tab");
        Hold("c", 2);
        // Two frames of C in the top-down view shrink the orthographic size from 300 by 50 each,
        // to 200.
        Assert.Equal(300 - 2 * 50, Camera.main.orthographicSize, 2);
        Click(mm.transform.position);
        Assert.True(mm.ShowSelected());
        Press("tab");
        Assert.False(Camera.main.orthographic);
        // Leaving the top-down view restores perspective and a camera pitch of 45 degrees.
        Assert.Equal(45, cam.eulerAngles.x, 2);
    }

    // P4: the pointer at the right edge scrolls right, as the other edges scroll their way.
    [Fact]
    public void FPSWalkerRightEdgeScrolls()
    {
        GameObject pl = Walker();
        Host.Run(0.5f);
        Input.mousePosition = new Vector3(Screen.width - 5, 300, 0);
        for (int i = 0; i < 6; i++) Host.Step();
        Input.mousePosition = new Vector3(500, 300, 0);
        Host.Step();
        // At the default speed the right edge moves PL 200 / 60 × 6 = 20 units along +x.
        Assert.Equal(200f / 60 * 6, pl.transform.position.x, 1);
    }

    // P4: in the top-down view a fast zoom stops at the view's floor of 100.
    [Fact]
    public void FPSWalkerTopDownZoomStopsAtFloor()
    {
        Walker().GetComponent<FPSWalker>().upSpeed = 100;
        Host.Run(0.5f);
        Press("tab");
        // With upSpeed 100 one frame of C would take the size from 300 past 100, and the view
        // stops there.
        Hold("c", 1);
        Assert.Equal(100, Camera.main.orthographicSize, 2);
    }

    // P4: a cutscene's flying camera follows each target EventManager gives it in turn, lets go at the end, and is saved from a dying unit.
    [Fact]
    public void FlyCameraCutscene()
    {
        SceneBuilder.Pop();
        var a = Unit("BLUE", 0, 0);
        var b = Unit("RED", 60, 60);
        GameObject fly = GameObject.Find("SepAI").GetComponent<EventManager>().flyCamera;
        for (int i = 0; i < 20; i++) fly.GetComponent<flyCameraMove>().ratio[i] = 1;
        Component events = GameObject.Find("SepAI").GetComponent("EventManager");
        Host.Run(0.5f);
        // Targets a then b, one second each; at 0.5 s the camera follows a and at 1.1 s it follows
        // b.
        UnityRuntimeServices.Invoke(events, "Request2", new object[] { "前進", a.gameObject, 1, b.gameObject, 1, null, 0, null, 0, 0 }, typeof(MonoBehaviour));
        Transform cam = fly.transform.Find("Camera");
        Host.Run(0.5f);
        Assert.Same(a.transform, fly.transform.parent);
        Host.Run(0.6f);
        Assert.Same(b.transform, fly.transform.parent);
        Assert.InRange(Vector3.Dot(cam.forward, (b.transform.position + Vector3.up - cam.position).normalized), 0.999f, 1.001f);
        Assert.Contains("前進", GUI.drawn);
        Host.Run(1);
        Assert.False(cam.gameObject.activeInHierarchy);
        Assert.DoesNotContain("前進", GUI.drawn);

        UnityRuntimeServices.Invoke(events, "Request2", new object[] { "", a.gameObject, 3, null, 0, null, 0, null, 0, 0 }, typeof(MonoBehaviour));
        Host.Step();
        // Killing the followed unit mid-cutscene must leave the camera alive with no parent.
        UnityRuntimeServices.Invoke(a, "Damage", new object[] { 0, 100, 0, a.transform.position, null }, typeof(MonoBehaviour));
        Host.Run(1.5f);
        Assert.True(a == null);
        Assert.True(fly != null);
        Assert.Null(fly.transform.parent);
    }

    // P4: with no flying camera in the scene, a cutscene spawns one from FLY and that one follows the target.
    [Fact]
    public void FlyCameraSpawnedFromPrefab()
    {
        var events = GameObject.Find("SepAI").GetComponent<EventManager>();
        // A prefab copy of the scene's flying camera becomes FLY and the scene reference is
        // cleared, so the request must spawn one.
        events.FLY = Host.Prefab(events.flyCamera);
        events.flyCamera = null;
        var mm = Unit("BLUE", 0, 0);
        Host.Run(0.5f);
        // After the request, flyCamera holds a new instance, not FLY, parented to the unit with
        // its camera active.
        Call(events, "Request2", "見ろ", mm.gameObject, 1, null, 0, null, 0, null, 0, 0);
        Host.Run(0.5f);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error:"));
        Assert.NotSame(events.FLY, events.flyCamera);
        Assert.Same(mm.transform, events.flyCamera.transform.parent);
        Assert.True(events.flyCamera.transform.Find("Camera").gameObject.activeInHierarchy);
    }

    // P4: alwaysLookat follows its target at its offset, looks at it, zooms on C, and shows mateB when something hides the target.
    [Fact]
    public void AlwaysLookatFollows()
    {
        var mm = Unit("BLUE", 0, 0);
        var chase = new GameObject("chase", typeof(alwaysLookat));
        chase.transform.position = new Vector3(0, 130, -120);
        var look = chase.GetComponent<alwaysLookat>();
        look.tgt = mm.transform;
        look.obj1 = SceneBuilder.Child(chase, "obj1").transform;
        look.obj2 = SceneBuilder.Child(chase, "obj2").transform;
        look.mateA = new Material(); look.mateB = new Material();
        Host.Run(0.6f);
        Assert.Same(look.mateA, look.obj1.renderer.material);
        Vector3 offset = chase.transform.position - mm.transform.position;
        UnityRuntimeServices.Invoke(mm, "SetPoint", new object[] { new Vector3(0, 0, 30), new Vector3(0, 0, 30), false, false }, typeof(MonoBehaviour));
        Host.Run(1);
        // After the target drives to z = 30 the follower keeps its starting offset within 0.3.
        Near(offset, chase.transform.position - mm.transform.position, 0.3f);
        Assert.InRange(Vector3.Dot(chase.transform.forward, (mm.transform.position - chase.transform.position).normalized), 0.999f, 1.001f);
        Hold("c", 1);
        // One frame of C brings the follower about 20 units closer to its target.
        Assert.InRange((chase.transform.position - mm.transform.position).magnitude, offset.magnitude - 21, offset.magnitude - 19);
        var house = new GameObject("house", typeof(BoxCollider));
        // A 10-unit box midway between follower and target blocks the view, so both objects switch
        // to mateB.
        house.transform.position = (chase.transform.position + mm.transform.position) / 2;
        house.GetComponent<BoxCollider>().size = new Vector3(10, 10, 10);
        Host.Run(0.6f);
        Assert.Same(look.mateB, look.obj1.renderer.material);
        Assert.Same(look.mateB, look.obj2.renderer.material);
    }

    // P4: facetoCamera keeps turning flat towards PL; firstLook turns flat towards its point once.
    [Fact]
    public void FacetoCameraAndFirstLook()
    {
        var face = new GameObject("sign", typeof(facetoCamera));
        face.transform.position = new Vector3(150, 20, -150);
        var first = new GameObject("gate", typeof(firstLook));
        first.transform.position = new Vector3(100, 5, 0);
        first.GetComponent<firstLook>().pos = new Vector3(0, 0, 100);
        Host.Step();
        // The sign turns to yaw 270 towards PL with no pitch, although its height differs from
        // PL's.
        Assert.Equal(270, face.transform.eulerAngles.y, 2);
        Assert.Equal(0, face.transform.eulerAngles.x, 2);
        // From (100, 5, 0) towards (0, 0, 100) the flat direction is (-100, 100), yaw -45, which
        // reads as 315.
        Assert.Equal(315, first.transform.eulerAngles.y, 2);
        Assert.Equal(0, first.transform.eulerAngles.x, 2);
        GameObject.Find("PL").transform.position = new Vector3(150, 150, 0);
        Host.Step();
        // After PL moves to x = 150, z = 0 the sign faces straight along +z, yaw 0, showing it
        // keeps turning.
        Assert.Equal(0, face.transform.eulerAngles.y, 2);
    }
}
