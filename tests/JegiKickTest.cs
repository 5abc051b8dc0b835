using Play;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JegiKickTest
{
    [Fact]
    public void KickScoresAndThirdDropShowsResult()
    {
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
        Assert.Contains("> look\nScoreText: 10\n", output);
        Assert.Contains("ScoreText: 10점", output);
        Assert.Contains("KickCountText: 총 1번의 제기를 찼어요!", output);
        Assert.Contains("MaxComboText: 최대 연속 제기차기 횟수 : 1회", output);
        Assert.EndsWith("> look\nScoreText: 0\n", output);
    }
}
