// The start: builds the scene of mission 105 and runs the player loop for the given simulated seconds (default 120),
// printing the log as it comes, what the screen shows (mission messages, pop-ups), units entering and lost,
// the field every 10 seconds, and at the end a summary of the battle.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 120;
        Debug.logged += line => Console.WriteLine(Stamp() + line);
        var battle = new Battle(SceneBuilder.Mission105());
        battle.said += line => Console.WriteLine(Stamp() + line);
        battle.Run(seconds);
        Console.WriteLine();
        foreach (string line in battle.Summary()) Console.WriteLine(line);
    }

    static string Stamp() { return "[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(7) + "] "; }
}

// Watches mission 105 frame by frame as a player would see it, and keeps what it saw.
public class Battle
{
    public readonly customEventManager105 manager;
    public event Action<string> said;
    public readonly List<string> shown = new List<string>();                 // messages and pop-ups, as first shown
    public readonly List<(string side, string kind, Vector3 at)> entered = new List<(string, string, Vector3)>();
    public readonly List<(string side, string kind, Vector3 at)> lost = new List<(string, string, Vector3)>();
    readonly Dictionary<GameObject, Seen> alive = new Dictionary<GameObject, Seen>(ReferenceEqualityComparer.Instance);
    class Seen { public string side, kind, name; public Vector3 at; }
    HashSet<string> labels = new HashSet<string>();
    string pop;
    float nextField;

    public Battle(customEventManager105 manager) { this.manager = manager; }

    public void Run(float seconds)
    {
        float end = Time.time + seconds - Time.fixedDeltaTime * 0.5f;
        while (Time.time < end)
        {
            Host.Step();
            Watch();
        }
    }

    void Say(string line) { said?.Invoke(line); }

    public IEnumerable<movementManager> Units(string side)
    {
        return alive.Where(u => u.Key != null && u.Value.side == side && u.Value.kind != "redBase").Select(u => u.Key.GetComponent<movementManager>());
    }

    public int Bases() { return manager.oterObj.Take(4).Count(b => b != null); }

    public float Nearest(string side) { var us = Units(side).ToList(); return us.Count == 0 ? float.NaN : us.Min(u => Flat(u.transform.position)); }

    // The nearest base to a point: where a RED unit came in.
    static int BaseNear(Vector3 p)
    {
        var bases = SceneBuilder.Bases105;
        return Enumerable.Range(0, bases.Length).OrderBy(i => Flat(bases[i] - p)).First();
    }

    public static float Flat(Vector3 v) { return new Vector2(v.x, v.z).magnitude; }

    static string At(Vector3 p) { return "(" + p.x.ToString("0", CultureInfo.InvariantCulture) + ", " + p.z.ToString("0", CultureInfo.InvariantCulture) + ")"; }

    void Watch()
    {
        // what the screen shows that it did not show the frame before: OnGUI labels and the "POP" line
        var now = new HashSet<string>(GUI.drawn.Where(s => !string.IsNullOrEmpty(s)));
        foreach (string s in now.Where(s => !labels.Contains(s))) { shown.Add(s); Say("screen: " + s); }
        labels = now;
        GameObject txt = GameObject.Find("POP/txt");
        string popNow = txt != null ? txt.GetComponent<GUIText>().text : null;
        if (popNow != null && popNow != pop) { shown.Add(popNow); Say("pop-up: " + popNow); }
        pop = popNow;

        // units entering the field and lost
        foreach (string side in new[] { "BLUE", "RED" })
            foreach (GameObject g in GameObject.FindGameObjectsWithTag(side))
                if (!alive.ContainsKey(g) && g.GetComponent<movementManager>() != null)
                {
                    string kind = g.name.Replace("(Clone)", "");
                    alive[g] = new Seen { side = side, kind = kind };
                    entered.Add((side, kind, g.transform.position));
                    if (side == "RED" && Time.time > 1)
                        Say("RED " + kind + " enters from base " + BaseNear(g.transform.position) + " at " + At(g.transform.position));
                }
        foreach (var u in alive.ToList())
        {
            Seen s = u.Value;
            if (u.Key != null) { s.at = u.Key.transform.position; s.name = u.Key.name; continue; }
            lost.Add((s.side, s.kind, s.at));
            alive.Remove(u.Key);
            Say("lost: " + s.side + " " + s.kind + " " + s.name + " at " + At(s.at));
        }

        if (Time.time >= nextField)
        {
            nextField += 10;
            int red = Units("RED").Count();
            string nearest = red == 0 ? "" : ", the nearest " + Nearest("RED").ToString("0", CultureInfo.InvariantCulture) + " m from the town";
            Say("field: BLUE " + Units("BLUE").Count() + " (HP% " + string.Join(" ", Units("BLUE").Select(u => u.HPDis())) + "), RED "
                + red + nearest + ", bases " + Bases());
        }
    }

    // The battle as it stands: units alive on each side, the manager's last count, the score, the debriefing.
    public List<string> Summary()
    {
        var notice = GameObject.Find("SepAI").GetComponent<notice>();
        var bf = manager.oterObj[5].GetComponent<Bf_end>();
        return new List<string>
        {
            "--- mission 105 after " + Time.time.ToString("0", CultureInfo.InvariantCulture) + " s ---",
            "BLUE units alive: " + Units("BLUE").Count() + " (lost " + lost.Count(l => l.side == "BLUE") + ")",
            "RED units alive: " + Units("RED").Count() + " (lost " + lost.Count(l => l.side == "RED" && l.kind != "redBase")
                + "), bases standing: " + Bases() + " of 4",
            "manager: " + (LastCount() ?? "no count yet"),
            "score: " + notice.crrntTokuten,
            Ended() ? "debriefing: " + bf.subTitle.text + " - " + bf.bigTitle.text : "the mission goes on",
        };
    }

    public string LastCount() { return Debug.lines.LastOrDefault(l => l.StartsWith("current:")); }

    public bool Ended() { return manager.oterObj[5].activeSelf; }

    public string Debriefing() { return Ended() ? manager.oterObj[5].GetComponent<Bf_end>().bigTitle.text : null; }
}
