/*
 * Plays JegiKick through the host's text commands and matches what they print: a kick that scores
 * and the result that follows, a miss that costs a heart, the start button when the Play panel was
 * saved hidden, and the manual button. Host.Play echoes every command after "> " and then prints
 * what it caused, so an assert can tie a line of output to the command that produced it.
 */
using Play;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JegiKickTest
{
    [Fact]
    public void KickScoresAndThirdDropShowsResult()
    {
        // The kick comes 2.5 s after start, and the 12 s wait is long enough for the drops that
        // end the round, so the second look sees the result texts. Reset followed by start then
        // begins a new round.
        string output = Host.Play("JegiKick", @"
click OnStartButton
wait 2.5
press Space
look
wait 12
look
click OnResetButton
click OnStartButton
look");
        // The newline right after "> look" pins the score of 10 to the first look, which comes
        // before any result text carries the 점 suffix.
        Assert.Contains("> look\nScoreText: 10\n", output);
        Assert.Contains("ScoreText: 10점", output);
        Assert.Contains("KickCountText: 총 1번의 제기를 찼어요!", output);
        Assert.Contains("MaxComboText: 최대 연속 제기차기 횟수 : 1회", output);
        // EndsWith makes this the last look, so reset followed by start must bring the score back
        // to 0.
        Assert.EndsWith("> look\nScoreText: 0\n", output);
    }

    [Fact]
    public void MissedKickAndDropCostAHeartAndReturnKicksWithoutScore()
    {
        string output = Host.Play("JegiKick", @"
click OnStartButton
press Space
wait 4
where Heart3
press Return
wait 0.5
where Jegi
look");
        // The 4 s wait after a premature Space is enough for the heart to go, so Heart3 is no
        // longer found among the active objects.
        Assert.Contains("> where Heart3\nerror: no active object Heart3", output);
        Assert.Contains("> press Return\ndistanceFactor : 0", output);
        Assert.DoesNotContain("Jegi at (0, 200)", output);
        Assert.EndsWith("> look\nScoreText: 0\n", output);
    }

    [Fact]
    public void StartWorksWhenThePlayPanelIsSavedHidden()
    {
        // Hidden in the scene, the character has not started when start is first pressed.
        HostSession.BuildWithHidden("JegiKick", "Play");
        // The Play panel was hidden during the only frame that ran, so the character's scripts had
        // not started; the manager's start must still set the score text.
        UnityEngine.Object.FindObjectOfType<global::JegiKick.GameManager>().OnStartButton();
        Assert.Equal("0", HostSession.TextOf("ScoreText"));
    }

    [Fact]
    public void ManualButtonOpensTheManual()
    {
        string output = Host.Play("JegiKick", "where ManualImage\nclick OnManualButton\nwhere ManualImage");
        // EndsWith checks the second lookup, made after the click, while the Contains below checks
        // the first lookup, made before it.
        Assert.EndsWith("> where ManualImage\nManualImage at (0, 0) size (1200, 800) sprite manual_pc\n", output);
        Assert.Contains("> where ManualImage\nerror: no active object ManualImage", output);
    }
}
