/*
 * Plays Neolttwigi, the seesaw jumping game, through the host: the settings read at start, the
 * partner's full-power jump, charged releases inside and outside the timing window, the combo
 * bonus on a fifth success, fails that clamp the score at zero, time up, and the second player
 * controller. The timings in the scripts depend on the partner's landing frame and on seed 0.
 */
using Play;
using Xunit;

public class NeolttwigiTest
{
    // The partner's full-power jump lands 73 frames after the start; a hold begun after 1.2 s covers it.
    const string Landing = "click OnStartButton\nwait 1.2\n";
    // Five releases just after each landing of the partner, with seed 0.
    const string FiveSuccesses = "click OnStartButton\nwait 1.3\nhold Space 0.1\nwait 1.55\nhold Space 0.1\nwait 1.6\nhold Space 0.1\nwait 1.6\nhold Space 0.1\nwait 1.45\nhold Space 0.1\nlook";

    [Fact]
    public void StartReadsSettingsAndPartnerJumpsAtFullPower()
    {
        string output = Host.Play("Neolttwigi", "click OnStartButton\nlook\nwhere Partner\nwhere Seesaw");
        Assert.Contains("play_duration=60", output);
        // One frame after the click, the timer has already dropped from 60 to 59 and the score is
        // shown padded to three digits.
        Assert.Contains("> click OnStartButton\nJump: 2500\n> look\nGameTimerText: 남은 시간 00 : 59\nScoreText: 000\n", output);
        Assert.Contains("trigger \"Jump\"", output);
        Assert.Contains("trigger \"RightDown\"", output);
    }

    [Fact]
    public void ReleaseInsideWindowJumpsWithChargedPowerAndOutsideFails()
    {
        // 0.45 s of charge at 150 a second is 67.5, released 0.45 s after the landing: inside the 0.5 s window.
        string output = Host.Play("Neolttwigi", Landing + "hold Space 0.45\nlook\nwhere JumpPowerSlider\nwhere Seesaw");
        // A release 0.45 s after the landing falls inside the window, so the jump succeeds with a
        // power of 1947.5 and the current score becomes 50.
        Assert.Contains("플레이어 점프 공\nJump: 1947.5\n현재 점수: 50\n", output);
        Assert.Contains("ScoreText: 050\nAddedScoreText: +50\n", output);
        // The charge slider is back at 0 once the release has been handled.
        Assert.Contains("slider 0\n", output);
        Assert.Contains("trigger \"LeftDown\"", output);
        // A 0.55 s hold is released 0.55 s after the landing, which is past the 0.5 s window, so
        // it fails and prints no success line.
        string late = Host.Play("Neolttwigi", Landing + "hold Mouse0 0.55\nlook");
        Assert.Contains("플레이어 점프 실패", late);
        Assert.DoesNotContain("점프 공", late);
    }

    [Fact]
    public void FifthSuccessInARowScores150More()
    {
        string output = Host.Play("Neolttwigi", FiveSuccesses);
        // The fifth success is worth 50 plus 150, which is 200, so the total is 50 × 4 + 200 =
        // 400.
        Assert.Contains("현재 점수: 200\n", output);
        Assert.Contains("ScoreText: 400\nAddedScoreText: +200\n", output);
    }

    [Fact]
    public void MistimedReleaseLosesFiftyNotBelowZeroAndNextReleaseResumes()
    {
        string output = Host.Play("Neolttwigi", @"
click OnStartButton
press Space
look
where Player
press Space
wait 1.25
press Space
press Space
look
wait 0.5
press Space
look");
        // A release with no charge straight after start fails; the current score stays at 0 even
        // though AddedScoreText shows -50.
        Assert.Contains("플레이어 점프 실패\n현재 점수: 0\n> look\nGameTimerText: 남은 시간 00 : 59\nScoreText: 000\nAddedScoreText: -50\n", output);
        Assert.Contains("trigger \"Fail\"", output);
        // The release after the fail sends the partner up again; a release while the player is in the air is ignored.
        Assert.Contains("> press Space\nJump: 2500\n", output);
        // The release right after the 842.5 jump prints nothing before the next look, because the
        // player is still in the air.
        Assert.Contains("Jump: 842.5\n현재 점수: 50\n> press Space\n> look\nGameTimerText: 남은 시간 00 : 58\nScoreText: 050\n", output);
        // The later mistimed release takes the 50 back off, so the score returns to 000 and the
        // timer reads 58.
        Assert.EndsWith("현재 점수: 0\n> look\nGameTimerText: 남은 시간 00 : 58\nScoreText: 000\nAddedScoreText: -50\n", output);
    }

    [Fact]
    public void TimeUpShowsResultAndNewStartResets()
    {
        string output = Host.Play("Neolttwigi", Landing + "hold Space 0.45\nwait 60\nlook\nclick OnReStartButton\nlook\nclick OnStartButton\nlook");
        Assert.Contains("게임 종료\n", output);
        // The double backslash in the C# string means the shown text holds a backslash and an n as
        // two characters, not a line break.
        Assert.Contains("> look\nScoreText: 50<size=55%>점</size>\nSuccessCountText: 총 1번의 널뛰기에\\n성공했어요!\n[OnReStartButton]\n", output);
        Assert.Contains("> click OnReStartButton\n> look\nTitle: 널뛰기\n", output);
        Assert.EndsWith("> look\nGameTimerText: 남은 시간 00 : 59\nScoreText: 000\n", output);
    }

    [Fact]
    public void PlayerController2SpaceFiresJumpTrigger()
    {
        string output = Host.Play("Neolttwigi", "click OnStartButton\nwhere Player2\npress Space\nwhere Player2");
        // Before Space is pressed, Player2's animator reports an empty trigger.
        Assert.Contains("trigger \"\"\n> press Space\n", output);
        Assert.Contains("trigger \"JumpTrigger\"", output);
    }
}
