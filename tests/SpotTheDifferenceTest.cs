/*
 * Plays the spot-the-difference game through Host.Play and checks spots, wrong clicks, energy, the
 * round timer, the success and fail effects, and a replay that shows a different stage. Each spot
 * has a copy on each picture, and finding it hides both copies and puts a success mark at each
 * place. A wrong click on the main picture costs one of three energy icons. Once a round ends, the
 * picture container's CanvasGroup blocks further clicks.
 */
using Play;
using Xunit;

// The stages are shuffled by Guid, so no test depends on which stage comes first.
public class SpotTheDifferenceTest
{
    /// <summary>
    /// Three misses use up all three energy icons, which ends the round in failure.
    /// </summary>
    const string ThreeWrong = "click OnStartButton\nclick Picture_Main\nclick Picture_Main\nclick Picture_Main\n";

    [Fact]
    public void StartShowsTwinSpotsAndAClickHidesBoth()
    {
        string output = Host.Play("SpotTheDifference", "click OnStartButton\nwhere Checker_0\nclick Checker_0\nwhere Checker_0\nwhere dummyIconSuccess\nlook\nwhere ScoreBox");
        // The two copies of a spot sit 800 apart in x, at -650 and 150, one on each picture.
        Assert.Contains("> where Checker_0\nChecker_0 at (-650, 50) size (80, 80) sprite Spot1\nChecker_0 at (150, 50) size (80, 80) sprite Spot1\n", output);
        // The log prints found over total and then the number still to find: 2 after the first
        // find, 0 after the third.
        Assert.Contains("OnClickSuccess 1/3 2\n> where Checker_0\nerror: no active object Checker_0\n", output);
        Assert.Contains("dummyIconSuccess at (-650, 50) size (80, 80) sprite dummyIconSuccess\ndummyIconSuccess at (150, 50)", output);
        Assert.Contains("ScoreText: 1/3\n", output);
        Assert.Contains("trigger \"Shake\"", output);
    }

    [Fact]
    public void WrongClickCostsEnergyAndItsMarkFadesAndGoes()
    {
        // The wrong mark fades through its CanvasGroup alpha: 1 at first, 0.47 after 1.25 seconds,
        // and gone 0.3 seconds later.
        string output = Host.Play("SpotTheDifference", "click OnStartButton\nclick Picture_Main\nwhere Active\nwhere dummyIconWrong\nwait 1.25\nwhere dummyIconWrong\nwait 0.3\nwhere dummyIconWrong");
        Assert.Contains("> where Active\nActive at (-800, 450) size (80, 80) sprite Active\nActive at (-700, 450) size (80, 80) sprite Active\n> where", output);
        Assert.Contains("dummyIconWrong at (-400, -50) size (80, 80) sprite dummyIconWrong group alpha 1\n", output);
        Assert.Contains("group alpha 0.47\n", output);
        Assert.EndsWith("error: no active object dummyIconWrong\n", output);
    }

    [Fact]
    public void AllSpotsFoundShowSuccessASecondLaterWhileClicksWait()
    {
        string output = Host.Play("SpotTheDifference", "click OnStartButton\nclick Checker_0\nclick Checker_1\nclick Checker_2\nclick Picture_Main\nwait 0.9\nlook\nwait 0.1\nwhere SuccessEffect\nwhere FailEffect");
        // Once all three are found, a click on the picture is already blocked before the success
        // effect appears a second later.
        Assert.Contains("OnClickSuccess 3/3 0\n> click Picture_Main\nerror: blocked by CanvasGroup PictureContainer\n", output);
        Assert.Contains("> wait 0.9\n> look\nGameTimerText: 남은 시간 00 : 60\nScoreText: 3/3\n", output);
        Assert.Contains("> where SuccessEffect\nSuccessEffect at (0, 100)", output);
        Assert.EndsWith("error: no active object FailEffect\n", output);
    }

    [Fact]
    public void NoEnergyOrNoTimeLeftShowsFail()
    {
        string energy = Host.Play("SpotTheDifference", ThreeWrong + "click Checker_0\nwait 1\nwhere FailEffect\nwhere SuccessEffect");
        Assert.Contains("> click Checker_0\nerror: blocked by CanvasGroup PictureContainer\n", energy);
        Assert.Contains("> where FailEffect\nFailEffect at (0, 100)", energy);
        Assert.EndsWith("error: no active object SuccessEffect\n", energy);
        // At 59.9 seconds into the 60-second round the timer reads 01, so the remaining 0.1 second
        // is shown rounded up.
        string time = Host.Play("SpotTheDifference", "click OnStartButton\nwait 59.9\nlook\nwait 1.2\nwhere FailEffect");
        Assert.Contains("GameTimerText: 남은 시간 00 : 01\n", time);
        Assert.Contains("> where FailEffect\nFailEffect at (0, 100)", time);
    }

    [Fact]
    public void NextStartShowsTheOtherStage()
    {
        string output = Host.Play("SpotTheDifference", "click OnStartButton\nclick Picture_Main\nclick Picture_Main\nclick Checker_0\nclick Checker_1\nclick Checker_2\nwhere Picture_Main\nwait 1\nclick OnReStartButton\nclick OnStartButton\nwhere Picture_Main\nwhere Active\nwait 0.1\nlook");
        Assert.Contains("sprite Stage1_Main\n", output);
        Assert.Contains("sprite Stage2_Main\n", output);
        // Stage order is random, so the expected second stage is whichever main sprite the first
        // round did not show; the new round also brings back all three energy icons.
        Assert.Contains("size (780, 700) sprite Stage" + (output.Contains("Stage1_Main\n> wait") ? "2" : "1") + "_Main\n> where Active\nActive at (-800, 450) size (80, 80) sprite Active\nActive at (-700, 450) size (80, 80) sprite Active\nActive at (-600, 450) size (80, 80) sprite Active\n> wait", output);
        // the last round was cleared at 3/3 with one life left; the new one opens at 0/3 with all three
        Assert.Contains("ScoreText: 0/3\n", output);
    }
}
