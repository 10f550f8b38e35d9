/*
 * Sets up a commander whose CameraRay on PL/Camera handles support calls, then checks points
 * earned from score and spent under a cooldown, mission locks, paired artillery, an air strike and
 * a paratroop drop. Helpers stand in for the host's input: PointAt moves the mouse to a world
 * point's screen spot, HoverAt and ClickButton send the host's mouse messages, and Click and Press
 * hold a button or key for one frame and release it on the next.
 */
using System.Linq;
using UnityEngine;
using UnityScript.Lang;
using Xunit;
using static TestKit;

// S1–S4: support points and locks, artillery, air strike, paratroops.
public class SupportTests
{
    /// <summary>
    /// Each mode shows as which of the ray's four named cursors is the current Cursor.texture, so
    /// Assert.Same tells them apart.
    /// </summary>
    readonly CameraRay ray;

    public SupportTests()
    {
        Host.Reset();
        SceneBuilder.Ground();
        SceneBuilder.Commander(1);
        SceneBuilder.SepAI(105);
        ray = GameObject.Find("PL/Camera").GetComponent<CameraRay>();
        ray.normalCursor = new Texture2D { name = "normal" };
        ray.artCursor = new Texture2D { name = "art" };
        ray.airCursor = new Texture2D { name = "air" };
        ray.paraCursor = new Texture2D { name = "para" };
    }

    // notice on SepAI with its score board, and the POP banner it announces support with.
    static notice Notice()
    {
        var pop = new GameObject("POP", typeof(AudioSource), typeof(POP)).GetComponent<POP>();
        pop.bkg = new GameObject("bkg", typeof(GUITexture));
        pop.txt = new GameObject("txt", typeof(GUIText));
        var n = GameObject.Find("SepAI").AddComponent<notice>();
        n.noticebox = Host.Prefab(new GameObject("noticebox"));
        for (int i = 0; i < 3; i++) n.medal[i] = Host.Prefab(new GameObject("medal", typeof(GUITexture)));
        n.tText = n.tText2 = n.tText3 = Host.Prefab(new GameObject("tText", typeof(GUIText)));
        n.tBkg = n.tBkg2 = n.leftBK = Host.Prefab(new GameObject("tBkg", typeof(GUITexture)));
        return n;
    }

    static void PointAt(Vector3 p) { Input.mousePosition = Camera.main.WorldToScreenPoint(p); }

    // The host's OnMouseOver on the object under the pointer.
    static void HoverAt(Vector3 p)
    {
        PointAt(p);
        // A miss within 10000 units sends nothing, so only an object with a collider under the
        // pointer gets the hover.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 10000)) hit.collider.gameObject.SendMessage("OnMouseOver");
    }


    static void Click() { Input.SetButton("Fire1", true); Host.Step(); Input.SetButton("Fire1", false); Host.Step(); }

    // The host's OnMouseUp on a call button, then the frame SPActivate waits for.
    static void ClickButton(string name) { GameObject.Find(name).SendMessage("OnMouseUp"); Host.Step(); }

    static string SPC() { return GameObject.Find("SPC").guiText.text; }

    static float Alpha(string button) { return GameObject.Find(button).guiTexture.color.a; }

    void Lock(string mode, bool on)
    {
        // Any mode other than "art" goes to Airlock.
        UnityRuntimeServices.Invoke(ray, mode == "art" ? "Artlock" : "Airlock", new object[] { on }, typeof(MonoBehaviour));
    }

    /// <summary>
    /// HPDis returns "hp(ctrl)"; for "100(100)" the part before '(' gives 100.
    /// </summary>
    static float HP(movementManager mm) { return float.Parse(mm.HPDis().Split('(')[0]); }

    [Fact]
    public void S1_SupportPointsAndLocks()
    {
        ray.supportCount = 0;
        ray.SPCoolDown = 2;
        notice score = Notice();
        Host.Step();
        Assert.Equal("0", SPC());
        // With no points, q leaves the normal cursor.
        Press("q");
        Assert.Same(ray.normalCursor, Cursor.texture);

        // Scores of 100 and 33 raise the count from 0 to 2, the banner announces it, and the art
        // button lights to alpha 0.4 from the 0.1 it shows when nothing can be called.
        score.SendMessage("AddTokuten", 100);
        score.SendMessage("AddTokuten", 33);
        Assert.Equal("2", SPC());
        Assert.Equal("支援要請が可能 ", GameObject.Find("txt").guiText.text);
        Assert.Equal(0.4f, Alpha("callArt"));

        Lock("air", true);
        Press("r");
        Assert.Same(ray.normalCursor, Cursor.texture);
        Lock("air", false);
        Press("r");
        Assert.Same(ray.airCursor, Cursor.texture);

        // The art button switches straight from air mode to art mode.
        ClickButton("callArt");
        Assert.Same(ray.artCursor, Cursor.texture);
        PointAt(new Vector3(0, 0, 50));
        // Firing at (0, 0, 50) spends one point and dims the buttons. During the cooldown neither
        // q nor the air button leaves the normal cursor.
        Click();
        Assert.Equal("1", SPC());
        Assert.Equal(0.1f, Alpha("callArt"));
        Press("q");
        ClickButton("callAir");
        Assert.Same(ray.normalCursor, Cursor.texture);

        // The 2 in 5 + 2 is SPCoolDown; after that the buttons light again and q enters art mode.
        Host.Run(5 + 2);
        Assert.Equal(0.4f, Alpha("callArt"));
        Press("q");
        Assert.Same(ray.artCursor, Cursor.texture);
    }

    [Fact]
    public void S2_Artillery()
    {
        // no enemy near: the guns have no target, so h1's shell (allWayThrough, homing) flies on along its heading, h2's ends with its hit effect
        var through = SceneBuilder.ShellPrefab(spd: 0.5f);
        through.GetComponent<shell>().allWayThrough = through.GetComponent<shell>().horming = true;
        var ending = SceneBuilder.ShellPrefab();
        ending.GetComponent<shell>().hitEffect2 = Host.Prefab(new GameObject("end"));
        var h1 = SceneBuilder.Unit(SceneBuilder.UnitPrefab("howitzer", projectile: through), "BLUE", new Vector3(-30, 0, -100));
        var h2 = SceneBuilder.Unit(SceneBuilder.UnitPrefab("howitzer", projectile: ending), "BLUE", new Vector3(30, 0, -100));
        UnityRuntimeServices.Invoke(ray, "AddArt", new object[] { h1.gameObject }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(ray, "AddArtB", new object[] { h2.gameObject }, typeof(MonoBehaviour));
        Host.Run(3.1f);
        Transform arti = ray.transform.Find("artiBox");
        var target = new Vector3(60, 0, 60);
        PointAt(target);
        Press("q");
        Host.Run(0.5f);
        // Each gun turns to the aim point. h1 at (-30, -100) facing (60, 60) gives atan(90 / 160)
        // ≈ 29.4°, and h2 at (30, -100) gives atan(30 / 160) ≈ 10.6°. No shell leaves while
        // aiming.
        Assert.Equal(29.4f, h1.transform.eulerAngles.y, 0);
        Assert.Equal(10.6f, h2.transform.eulerAngles.y, 0);
        Assert.Equal(0, Object.FindObjectsOfType(typeof(shell)).Length);

        Click();
        Host.Run(1.5f);
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error:"));
        // 1.5 s after the click only h1's shell is in flight, 30 to 60 along its heading, and h2's
        // has left exactly one end effect.
        var flying = Assert.Single(Object.FindObjectsOfType(typeof(shell)).Cast<shell>());
        Vector3 way = flying.transform.position - h1.transform.position;
        Assert.InRange(way.magnitude, 30, 60);
        Assert.InRange(Vector3.Dot(way.normalized, h1.transform.forward), 0.998f, 1.001f);
        Assert.Single(Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>(), t => t.name == "end(Clone)");
        var text = arti.Find("artiText").GetComponent<TextMesh>();
        Assert.StartsWith("Incoming..", text.text);

        Host.Run(16);
        // After 16 s ten impacts have landed within 40.5 of the aim point. The text counts "10 of
        // 10", and the box is hidden and back under the camera.
        Assert.Equal(10, Debug.lines.Count(l => l == "Impact"));
        var hits = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.name == "Exp(Clone)").ToList();
        Assert.Equal(10, hits.Count);
        Assert.All(hits, t => Assert.InRange((t.position - target).magnitude, 0, 40.5f));
        Assert.Equal("10 of 10", text.text);
        Assert.False(arti.gameObject.activeSelf);
        Assert.Same(ray.transform, arti.parent);
    }

    [Fact]
    public void S3_AirStrike()
    {
        ray.FB = SceneBuilder.FighterBomberPrefab();
        ray.AirBox.transform.position = new Vector3(0, 100, -300);
        var red = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank", 500), "RED", new Vector3(20, 0, 40));
        Host.Run(3.1f);
        // The hover comes before r and the click, so the pointer already rests on the red tank.
        // The raid spends the point and spawns the plane at once, with no damage done yet.
        HoverAt(red.transform.position + Vector3.up);
        Press("r");
        Click();
        Assert.Contains("lets raid" + red.name, Debug.lines);
        Assert.Equal("0", SPC());
        GameObject plane = GameObject.Find("FB(Clone)");
        Assert.NotNull(plane);
        Assert.Equal("100(100)", red.HPDis());
        Host.Run(5);
        // Five seconds later the tank has lost between 5 and 50 percent; five more and the plane
        // is gone.
        Assert.InRange(HP(red), 50, 95);
        Host.Run(5);
        Assert.True(plane == null);
    }

    [Fact]
    public void S4_Paratroops()
    {
        var infantry = SceneBuilder.UnitPrefab("infantry");
        infantry.tag = "BLUE";
        ray.AB = SceneBuilder.ABPrefab(infantry);
        Host.Step();
        var drop = new Vector3(-40, 0, 20);
        PointAt(drop);
        Press("t");
        Click();
        Assert.Equal("0", SPC());
        Assert.NotNull(GameObject.Find("AB(Clone)"));
        Host.Run(12);
        // The drop logs "hit beacon" then "landing", once each and in that order. The landed unit
        // is BLUE on team 1, grounded and within 12 of the drop point on the ground plane.
        Assert.Equal(new[] { "hit beacon", "landing" }, Debug.lines.Where(l => l == "hit beacon" || l == "landing"));
        var landed = (movementManager)Object.FindObjectOfType(typeof(movementManager));
        Assert.Equal("BLUE", landed.tag);
        Assert.Equal(1, landed.teamNum());
        Assert.InRange(new Vector2(landed.transform.position.x - drop.x, landed.transform.position.z - drop.z).magnitude, 0, 12);
        Assert.True(landed.GetComponent<CharacterController>().isGrounded);
        Host.Run(4);
        Assert.Null(GameObject.Find("AB(Clone)"));
    }

    [Theory]
    [InlineData("art", "q", "callArt")]
    [InlineData("air", "r", "callAir")]
    public void MissionLock_StopsKeyAndButton_UntilUnlocked(string mode, string key, string button)
    {
        Texture2D modeCursor = mode == "art" ? ray.artCursor : ray.airCursor;
        Host.Step();
        Lock(mode, true);
        // While locked, neither the key nor the button changes the cursor. Unlocked, the button
        // enters the mode, j returns to normal and the key enters it again.
        Press(key);
        ClickButton(button);
        Assert.Same(ray.normalCursor, Cursor.texture);
        Lock(mode, false);
        ClickButton(button);
        Assert.Same(modeCursor, Cursor.texture);
        Press("j");
        Assert.Same(ray.normalCursor, Cursor.texture);
        Press(key);
        Assert.Same(modeCursor, Cursor.texture);
    }

    [Fact]
    public void NoSupportPoints_NothingCanBeCalled()
    {
        ray.supportCount = 0;
        Host.Step();
        // With no points every key and call button is ignored, the para button stays at 0.1 and
        // artiBox stays hidden.
        foreach (string key in new[] { "q", "r", "t" }) Press(key);
        foreach (string button in new[] { "callArt", "callAir", "callPara" }) ClickButton(button);
        Assert.Same(ray.normalCursor, Cursor.texture);
        Assert.Equal(0.1f, Alpha("callPara"));
        Assert.False(ray.transform.Find("artiBox").gameObject.activeSelf);
    }

    [Fact]
    public void AirStrike_OnlyAtRedUnitUnderPointer()
    {
        ray.FB = SceneBuilder.FighterBomberPrefab();
        var blue = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "BLUE", new Vector3(-20, 0, 40));
        var red = SceneBuilder.Unit(SceneBuilder.UnitPrefab("tank"), "RED", new Vector3(20, 0, 40));
        Host.Step();
        Press("r");
        // A click before any hover and a click over the blue tank neither spawn a plane nor spend
        // the point, and air mode stays on. Only the click over red does both.
        Click();
        HoverAt(blue.transform.position + Vector3.up);
        Click();
        Assert.Null(GameObject.Find("FB(Clone)"));
        Assert.Equal("1", SPC());
        Assert.Same(ray.airCursor, Cursor.texture);
        HoverAt(red.transform.position + Vector3.up);
        Click();
        Assert.NotNull(GameObject.Find("FB(Clone)"));
        Assert.Equal("0", SPC());
    }

    [Fact]
    public void Artillery_HowitzersFireOnlyAsAPair()
    {
        var h1 = SceneBuilder.Unit(SceneBuilder.UnitPrefab("howitzer"), "BLUE", new Vector3(-30, 0, -100));
        UnityRuntimeServices.Invoke(ray, "AddArt", new object[] { h1.gameObject }, typeof(MonoBehaviour));
        Host.Step();
        Transform arti = ray.transform.Find("artiBox");
        PointAt(new Vector3(60, 0, 60));
        Press("q");
        Click();
        Host.Run(1.5f);
        // The lone gun neither turns nor fires, though the "Incoming.." text shows the call was
        // taken.
        Assert.Equal(0f, h1.transform.eulerAngles.y, 1);
        Assert.Empty(Object.FindObjectsOfType(typeof(shell)));
        Assert.StartsWith("Incoming..", arti.Find("artiText").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void ScoreDuringCooldown_ButtonsStayLockedUntilItEnds()
    {
        ray.SPCoolDown = 2;
        notice score = Notice();
        Host.Step();
        PointAt(new Vector3(0, 0, 50));
        Press("q");
        // The click leaves the count at 0. A score during the cooldown brings it to 1, yet callAir
        // stays dim and r is ignored until 5 + 2 seconds pass.
        Click();
        Assert.Equal("0", SPC());
        score.SendMessage("AddTokuten", 100);
        Assert.Equal("1", SPC());
        Assert.Equal(0.1f, Alpha("callAir"));
        Press("r");
        Assert.Same(ray.normalCursor, Cursor.texture);
        Host.Run(5 + 2);
        Assert.Equal(0.4f, Alpha("callAir"));
        Press("r");
        Assert.Same(ray.airCursor, Cursor.texture);
    }
}
