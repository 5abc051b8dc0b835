/*
 * Checks the yut divination game against its data file and through play. The CSV in
 * StreamingAssets is read directly to check that it holds one fortune per five-throw code, and to
 * look up the expected fortune for the throws a game shows. The play test runs four seeds through
 * five throws each, checking the throw animation, the flat-stick count behind each result, the
 * result screen and a reset. The manual test checks which sprite each platform gets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static HostSession;

public class YutDivinationTest
{
    static readonly string CsvPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "YutDivination", "YutDivination.csv");

    /// <summary>The fortune (kor6) of each five-throw code, read straight from the data file.</summary>
    static Dictionary<string, string> Fortunes() =>
        File.ReadAllLines(CsvPath, Encoding.UTF8).Skip(1).Select(l => l.Split(',')).ToDictionary(f => f[1], f => f[4]);

    /// <summary>
    /// Number of sticks showing the flat side for each result name; 모 counts zero.
    /// </summary>
    static readonly Dictionary<string, int> FlatSticks = new Dictionary<string, int> { ["도"] = 1, ["개"] = 2, ["걸"] = 3, ["윷"] = 4, ["모"] = 0 };

    /// <summary>
    /// Reads the texts of prefix1 to prefix5, in that order.
    /// </summary>
    static string[] Slots(string prefix) => Enumerable.Range(1, 5).Select(i => TextOf(prefix + i)).ToArray();

    [Fact]
    public void TheTableHasOneShortFortuneForEachFiveThrowCode()
    {
        string[] lines = File.ReadAllLines(CsvPath, Encoding.UTF8);
        // The header fixes the column order Fortunes relies on: code in column 1 and kor6 in
        // column 4.
        Assert.Equal("key,code,kor,kor2,kor6,eng7", lines[0]);
        // 1024 rows is 4^5, one for each five-letter code over the four letters the key pattern
        // allows; the file must also stay under 60 KB.
        Assert.Equal(1024, lines.Length - 1);
        Assert.True(new FileInfo(CsvPath).Length < 60 * 1024);
        Dictionary<string, string> fortunes = Fortunes();
        Assert.Equal(1024, fortunes.Count);
        Assert.All(fortunes, f => Assert.Matches("^[도개걸모]{5}$", f.Key));
        Assert.All(fortunes, f => Assert.False(string.IsNullOrWhiteSpace(f.Value)));
    }

    [Fact]
    public void FiveThrowsPlayThroughAndTheResultShowsTheirFortune()
    {
        var seen = new HashSet<string>();
        foreach (int seed in Enumerable.Range(0, 4))
        {
            // Each seed gets its own session; together seeds 0 to 3 must produce all five result
            // names, as the last assertion checks.
            using var session = new HostSession("YutDivination", seed);
            session.Run("click OnStartButton");
            Assert.Equal(new[] { "?", "?", "?", "?", "?" }, Slots("Slot"));
            Animator animator = Find("Throw").GetComponent<Animator>();
            for (int i = 1; i <= 5; i++)
            {
                session.Run("click OnPlayButton\nwait 0.9");
                // At 0.9 seconds the one-second throw animation is still playing, so the result
                // text stays hidden and the slot keeps its question mark; 0.2 seconds later the
                // result is in.
                Assert.Equal(("PlayAni", 1f), (animator.state, animator.GetCurrentAnimatorStateInfo(0).length));
                Assert.False(IsActive("YutText"));
                Assert.Equal("?", TextOf("Slot" + i));

                session.Run("wait 0.2");
                string result = TextOf("YutText");
                Assert.Contains(result, FlatSticks.Keys);
                seen.Add(result);
                // Counts how many of Yut1 to Yut4 show the yut_flat sprite, which must match the
                // flat count for the result name.
                int flat = Enumerable.Range(1, 4).Count(s => Find("Yut" + s).GetComponent<Image>().sprite.name == "yut_flat");
                Assert.Equal(FlatSticks[result], flat);
                Assert.Equal(result, TextOf("Slot" + i));

                session.Run("click OnNextPlay");
                Assert.False(IsActive("YutText"));
                // The animator is disabled between throws; the fifth throw leads to the result
                // screen, so it is not checked there.
                if (i < 5) Assert.False(animator.enabled);
            }
            string[] throws = Slots("Result");
            // The data keys use 모 where the shown throws may use 윷, so 윷 is replaced before the
            // lookup.
            string code = string.Concat(throws).Replace("윷", "모");
            Assert.Equal(Fortunes()[code], TextOf("Description"));
            Assert.False(IsActive("GamePlay"));

            session.Run("click OnResetButton");
            Assert.True(IsActive("OnStartButton"));
            Assert.False(IsActive("Result"));
            session.Run("click OnStartButton");
            Assert.Equal(new[] { "?", "?", "?", "?", "?" }, Slots("Slot"));
        }
        Assert.Equal(FlatSticks.Keys.OrderBy(k => k), seen.OrderBy(k => k));
    }

    [Fact]
    public void TheManualShowsTheWebGuideInABrowserAndTheDesktopGuideElsewhere()
    {
        // A null platform gets the manual_pc sprite and WebGLPlayer gets manual_web.
        foreach (var (platform, sprite) in new[] { ((string)null, "manual_pc"), ("WebGLPlayer", "manual_web") })
        {
            string output = Host.Play("YutDivination", "click OnManualButton\nwhere ManualImage", platform: platform);
            Assert.EndsWith($"> where ManualImage\nManualImage at (0, 0) size (1200, 800) sprite {sprite}\n", output);
        }
    }
}
