/*
 * Plays the weeding game through Host.Play and checks cutting weeds with Space, clearing stages of
 * ten, twenty and thirty cuts, and the stage timer. It also checks failing on time, the result's
 * total time, the character's movement bounds, and how weeds spawn and fade. TenCuts is a fixed
 * script of moves that reaches each weed in turn, and Return clears the current stage, which lets
 * tests skip ahead. State is read only from where and look output, so the tests depend on the
 * object names and text formats the game prints.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Play;
using Xunit;

public class WeedingTest
{
    // Moves found by playing seed 0: each walks over the next weed, and Space cuts it.
    const string TenCuts = @"
click OnStartButton
wait 2
hold RightArrow 0.72
hold UpArrow 0.17
press Space
where Weed
where Count1
where Count2
wait 0.5
where Weed
wait 2
hold LeftArrow 0.53
press Space
wait 3
hold LeftArrow 0.85
hold DownArrow 0.21
press Space
wait 4
hold LeftArrow 0.84
hold UpArrow 0.25
press Space
wait 2.5
hold RightArrow 2.51
press Space
wait 2
hold LeftArrow 0.93
press Space
wait 2
hold LeftArrow 1.08
hold DownArrow 0.25
press Space
wait 3
hold RightArrow 1.84
hold DownArrow 0.25
press Space
wait 2.5
hold LeftArrow 0.82
hold UpArrow 0.41
press Space
wait 3.5
hold RightArrow 0.93
hold DownArrow 0.23
press Space
where Count10
look
wait 1
look";

    [Fact]
    public void SpaceCutsTheWeedsAndTheTenthCutClearsStageOne()
    {
        // Half a second after the first cut the weed has moved 25 right and 40 up and its alpha
        // has fallen from 0.97 to 0.47.
        string output = Host.Play("Weeding", TenCuts);
        // the cut weed turns to the cut sprite, drifts up and right and fades, and fills the first count
        Assert.Contains("Weed at (363.66, -112.14) size (120, 80) alpha 0.97 sprite weed_cut", output);
        // Count markers are 40 apart from x -930, so Count10 sits at -930 + 9 × 40 = -570; a
        // filled count shows count_clear and gets the Clear trigger.
        Assert.Contains("Count1 at (-930, 400) size (30, 30) sprite count_clear animator on state \"\" 2.97 trigger \"Clear\"", output);
        Assert.Contains("Count2 at (-890, 400) size (30, 30) sprite count_default", output);
        Assert.Contains("Weed at (388.66, -72.14) size (120, 80) alpha 0.47 sprite weed_cut", output);
        // the tenth cut fills the last count; a second later the stage is cleared
        Assert.Contains("Count10 at (-570, 400) size (30, 30) sprite count_clear", output);
        // Right after the tenth cut the timer reads 02 : 19; a second later the result panel
        // reports success with home and next-step buttons.
        Assert.Contains("> look\nStageText: 1단계\nTimeText: 02 : 19\n[OnHomeButton]\n", output);
        Assert.EndsWith("StepText: 1단계 \nResultText: 성공!\nButtonText: 다음 단계로\n[OnHomeButton]\n[OnNextStepButton]\n", output);
    }

    [Fact]
    public void StartWorksWhenThePlayPanelIsSavedHidden()
    {
        // The GamePlay panel is saved inactive, and calling OnStartButton directly must still set
        // the stage text.
        HostSession.BuildWithHidden("Weeding", "GamePlay");
        UnityEngine.Object.FindObjectOfType<Weeding.GameManaager>().OnStartButton();
        Assert.Equal("1단계", HostSession.TextOf("StageText"));
    }

    [Fact]
    public void ReturnInTheSecondAfterTheLastCutClearsTheStageOnce()
    {
        // The script is cut just before the tenth where, so Return comes within the second between
        // the last cut and the automatic clear; ending on stage 2, not 3, shows the stage was
        // cleared only once.
        string commands = TenCuts.Substring(0, TenCuts.IndexOf("where Count10"));
        string output = Host.Play("Weeding", commands + "press Return\nclick OnNextStepButton\nwait 1.5\nlook");
        Assert.EndsWith("> look\nStageText: 2단계\nTimeText: 02 : 58\n[OnHomeButton]\n", output);
    }

    [Fact]
    public void ReturnClearsStagesOfTenTwentyAndThirtyUpToTheResult()
    {
        string output = Host.Play("Weeding", @"
click OnStartButton
wait 20
where Count10
where Count11
where Weed
press Return
click OnNextStepButton
where Weed
where Count20
where Count21
press Return
click OnNextStepButton
where Count30
look
press Return
click OnNextStepButton
look
click OnHomeButton
click OnStartButton
wait 5
press Return
click OnNextStepButton
press Return
click OnNextStepButton
press Return
click OnNextStepButton
look");
        Assert.Contains("Count10 at", output);
        // Stage 1 has ten counts and stage 2 twenty, so Count11 and Count21 are absent until a
        // later stage.
        Assert.Contains("error: no active object Count11", output);
        // the next stage starts with no weeds left
        Assert.Contains("> where Weed\nWeed at", output);
        Assert.Contains("> where Weed\nerror: no active object Weed", output);
        Assert.Contains("Count20 at", output);
        Assert.Contains("error: no active object Count21", output);
        Assert.Contains("Count30 at", output);
        // Each new stage's timer shows 02 : 59 right after it starts.
        Assert.Contains("StageText: 3단계\nTimeText: 02 : 59\n", output);
        // The total counts the 20 seconds waited in stage 1, and the message keeps literal
        // backslash-n sequences.
        Assert.Contains("> look\nTotalTimeText: 총 00분 20초 만에\\n벌초를 성공했어요!\n[OnHomeButton]\n> click OnHomeButton", output);
        // a second game counts only its own time
        Assert.EndsWith("> look\nTotalTimeText: 총 00분 05초 만에\\n벌초를 성공했어요!\n[OnHomeButton]\n", output);
    }

    [Fact]
    public void RunningOutOfTimeFailsTheStageAndRestartBeginsAgain()
    {
        string output = Host.Play("Weeding", @"
click OnStartButton
press Return
click OnNextStepButton
wait 179.5
look
wait 0.5
look
where TimeSlider
where FailImage
click OnRestartButton
look
where Count11
where TimeSlider
click OnHomeButton
look");
        // Stage 2 runs out after 179.5 + 0.5 = 180 seconds: the timer reads 00 : 00 and its slider
        // falls to 0.
        Assert.Contains("> look\nStageText: 2단계\nTimeText: 00 : 00\n[OnHomeButton]\n", output);
        Assert.Contains("StepText: 2단계 \nResultText: 실패!\n[OnHomeButton]\n[OnRestartButton]\n", output);
        Assert.Contains("TimeSlider at (600, 480) size (400, 30) slider 0", output);
        Assert.Contains("FailImage at", output);
        // Restart goes back to stage 1 with a full slider and only ten counts, so it does not
        // resume stage 2.
        Assert.Contains("> look\nStageText: 1단계\nTimeText: 02 : 59\n[OnHomeButton]\n", output);
        Assert.Contains("error: no active object Count11", output);
        Assert.Contains("TimeSlider at (600, 480) size (400, 30) slider 1", output);
        Assert.EndsWith("> look\nTitle: 벌초하기\n[OnStartButton]\n[OnManualButton]\n", output);
    }

    [Fact]
    public void ClosingTheManualLetsTheClockRun()
    {
        // One second after start the timer reads 02 : 58, so closing the manual leaves the clock
        // running.
        string output = Host.Play("Weeding", "click OnManualButton\nclick CloseManual\nclick OnStartButton\nwait 1\nlook");
        Assert.EndsWith("> look\nStageText: 1단계\nTimeText: 02 : 58\n[OnHomeButton]\n", output);
    }

    [Fact]
    public void CharacterMovesWithArrowsOrWasdWithinItsBoundsUntilTheStageEnds()
    {
        string output = Host.Play("Weeding", @"
click OnStartButton
hold A 2.5
where Character
hold RightArrow 0.4
hold W 1
where Character
hold DownArrow 1
where Character
press Return
hold RightArrow 1
where Character");
        // Speed is 500 a second: 0.4 seconds right moves from -960, the left bound, to -760. Up
        // stops at y -70 and down at -350; after Return the arrows no longer move the character
        // and its animator is off.
        Assert.Contains("Character at (-960, -200)", output);
        Assert.Contains("Character at (-760, -70)", output);
        Assert.Contains("Character at (-760, -350)", output);
        Assert.EndsWith("Character at (-760, -350) size (200, 200) sprite Character animator off state \"\" 0 trigger \"\"\n", output);
    }

    [Fact]
    public void WeedsAppearApartFadeInLiveTwoToFiveSecondsAndFadeOut()
    {
        string output = Host.Play("Weeding", @"
click OnStartButton
wait 1.5
where Weed
wait 0.5
where Weed
wait 1.9
where Weed
wait 4.2
where Weed");
        // Splitting on the where header leaves looks[1] as the first where: the weed is at alpha
        // 0.5 at 1.5 seconds, fully shown at 2 and 3.9, and gone by 8.1.
        string[] looks = output.Split("> where Weed\n");
        Assert.StartsWith("Weed at (361.99, -114.8) size (120, 120) alpha 0.5", looks[1]);
        Assert.StartsWith("Weed at (361.99, -114.8) size (120, 120) sprite", looks[2]);
        Assert.StartsWith("Weed at (361.99, -114.8) size (120, 120) sprite", looks[3]);
        Assert.DoesNotContain("361.99", looks[4]);

        // in stage 3 weeds come fastest: every one within the container, at least 150 from the others
        string commands = "click OnStartButton\npress Return\nclick OnNextStepButton\npress Return\nclick OnNextStepButton\n";
        // Forty one-second samples in stage 3: every weed must lie within |x| ≤ 800 and y from
        // -360 to -60, each pair at least 150 apart, and more than five samples must hold three or
        // more weeds.
        output = Host.Play("Weeding", commands + string.Concat(Enumerable.Repeat("wait 1\nwhere Weed\n", 40)));
        int crowded = 0;
        foreach (string look in output.Split("> where Weed\n").Skip(1))
        {
            var weeds = Regex.Matches(look, @"Weed at \(([-\d.]+), ([-\d.]+)\)")
                .Select(m => (x: float.Parse(m.Groups[1].Value), y: float.Parse(m.Groups[2].Value))).ToList();
            if (weeds.Count >= 3) crowded++;
            Assert.All(weeds, w => Assert.True(Math.Abs(w.x) <= 800 && w.y >= -360 && w.y <= -60, $"{w}"));
            foreach (var a in weeds)
                foreach (var b in weeds.Where(b => b != a))
                    Assert.True(Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)) >= 150, $"{a} {b}");
        }
        Assert.True(crowded > 5);
    }
}
