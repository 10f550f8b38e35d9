using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

// The start: the scene of mission 105 that example/ builds, played for a short while.
public class ExampleTests
{
    readonly ITestOutputHelper output;

    public ExampleTests(ITestOutputHelper output) { this.output = output; }

    [Fact]
    public void Example_Mission105()
    {
        // waves every 8 s (the example's are 10 s apart) and a 50 s clock, so that all of it happens within a minute
        var battle = new Battle(SceneBuilder.Mission105(waveInterval: 6, missionSeconds: 45));
        battle.said += line => output.WriteLine(Time.time.ToString("0.00") + " " + line);
        // The run lasts 55 s, past the 45 s mission clock given above, so the mission ends inside
        // the run.
        battle.Run(55);
        foreach (string line in battle.Summary()) output.WriteLine(line);

        // RED waves spawn at the bases that stand and drive in to the BLUE units in the town
        var red = battle.entered.Where(e => e.side == "RED" && e.kind != "redBase").ToList();
        Assert.InRange(red.Count, 10, 40);
        // Each RED unit that enters must appear within 25 flat units of one of the mission's
        // bases.
        Assert.All(red, e => Assert.InRange(SceneBuilder.Bases105.Min(b => Battle.Flat(b - e.at)), 0, 25));
        Assert.Contains(Debug.lines, l => l == "Add unit");
        Assert.Contains(Debug.lines, l => l.StartsWith("spam"));
        // At least one RED unit must be lost within 130 flat units of the origin.
        Assert.Contains(battle.lost, l => l.side == "RED" && Battle.Flat(l.at) < 130);

        // both sides fire and lose units; each RED loss from a wave is counted by the manager (trigerDie, code 101)
        Assert.Contains(battle.lost, l => l.side == "RED");
        Assert.Contains(battle.lost, l => l.side == "BLUE");
        string count = battle.LastCount();
        // The dead count must be 1 or more and carry no leading zero, so at least one wave loss
        // has been counted.
        Assert.Matches(@"^current:\d+ next wave25\(total:\d+ dead:[1-9]\d*\)$", count);
        // At least 15 count lines must be logged over the run.
        Assert.True(Debug.lines.Count(l => l.StartsWith("current:")) >= 15);

        // the mission's messages, then its end by the clock with the HQ standing: the debriefing
        Assert.Contains("総攻撃を開始！全部隊前進せよ！", battle.shown);
        Assert.Contains("各員戦闘配置。侵略者を叩き潰しなさい", battle.shown);
        Assert.True(battle.Ended());
        Assert.Equal("Mission 105 accomplished", battle.manager.oterObj[5].GetComponent<Bf_end>().subTitle.text);
        Assert.Equal("The town stands", battle.Debriefing());
        Assert.Contains("The waves are beaten off and the town is held.", battle.shown);
        Assert.Equal("debriefing: Mission 105 accomplished - The town stands", battle.Summary().Last());
        Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Error"));
    }
}
