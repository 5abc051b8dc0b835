using Play;
using Xunit;

public class SongpyeonEatingTest
{
    [Fact]
    public void CountdownThenCakesFallAndTheCharacterEatsThem()
    {
        string output = Host.Play("SongpyeonEating", @"
look
hold RightArrow 1
where Character
look
wait 1
look
wait 1
look
wait 1
where Songpyeon
hold RightArrow 2.2
where Character
where Songpyeon
wait 1
look
where Songpyeon
wait 8
where Songpyeon
look");
        // 3, 2, 1 and Start!, a second each; the arrows do nothing before play begins
        Assert.Contains("TimeText: 01:00\nScoreText: 점수 : 0\nCountdownText: 3\n", output);
        Assert.Contains("Character at (0, -400)", output);
        Assert.Contains("CountdownText: 2\n", output);
        Assert.Contains("CountdownText: 1\n", output);
        Assert.Contains("CountdownText: Start!\n", output);
        // a cake starts at a random x, 10 above the top (550), and falls 300 a second; the character walks 200 a second
        Assert.Contains("> where Songpyeon\nSongpyeon at (434.39, 545)", output);
        Assert.Contains("Character at (440, -400)", output);
        Assert.Contains("Songpyeon at (434.39, -120)", output);
        // the eaten cake scores and goes; the one that falls past the bottom goes too
        Assert.Contains("TimeText: 00:56\nScoreText: 점수 : 1\n", output);
        Assert.Contains("> where Songpyeon\nSongpyeon at (609.26, -120)", output);
        string last = output.Substring(output.LastIndexOf("> where Songpyeon"));
        Assert.DoesNotContain("434.39", last);
        Assert.DoesNotContain("609.26", last);
        Assert.Equal(4, last.Split("Songpyeon at").Length - 1);
        Assert.EndsWith("TimeText: 00:48\nScoreText: 점수 : 2\n", output);
    }

    [Fact]
    public void TheRoundEndsAtZeroAndNoMoreCakesFall()
    {
        string output = Host.Play("SongpyeonEating", "wait 66\nlook\nwait 3\nwhere Songpyeon");
        Assert.Contains("> look\nTimeText: 00:00\n", output);
        Assert.EndsWith("error: no active object Songpyeon\n", output);
    }
}
