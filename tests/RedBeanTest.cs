/*
 * Plays the red bean porridge game through the host: the shape choice in step 3, which marks one
 * shape and fills the bowl slots, and the stirring in step 4, which counts up to a target and
 * shows the result 0.5 s later. The Step3 and Step4 scripts get there from the title screen.
 */
using Play;
using RedBeanGame;
using Xunit;

public class RedBeanTest
{
    const string Step3 = "click OnStartButton\nclick OnClickNextStep\nclick OnClickNextStep\n";
    /// <summary>
    /// Choosing shape 0 and pressing next takes the game from step 3 into step 4.
    /// </summary>
    const string Step4 = Step3 + "click 0\nclick OnClickNextStep\n";

    [Fact]
    public void ShapeChoiceMarksOnlyItAndFillsTheBowl()
    {
        string output = Host.Play("RedBean", Step3 + @"
where BowlSlot1
click OnClickNextStep
where AlertText
click 1
where Selected
where BowlSlot1
where BowlSlot3
click 2
click 2
where Selected
where BowlSlot2
click OnClickNextStep");
        // Before any shape is picked, the bowl slots are inactive, and pressing next shows the
        // alert text instead of moving on.
        Assert.Contains("> where BowlSlot1\nerror: no active object BowlSlot1", output);
        Assert.Contains("text \"새알심 모양을 선택해주세요.\"", output);
        Assert.Contains("> where Selected\nSelected at (0, 250) size (200, 200) sprite Selected\n> ", output);
        // Picking shape 1 puts the saealsim2 texture in the bowl slots, at x -120, 0 and 120;
        // picking shape 2 afterwards turns slot 2 into saealsim3.
        Assert.Contains("BowlSlot1 at (-120, -150) size (80, 80) texture saealsim2", output);
        Assert.Contains("BowlSlot3 at (120, -150) size (80, 80) texture saealsim2", output);
        // Clicking the chosen shape again keeps it the only one marked.
        Assert.Contains("> click 2\n이미 선택된 새알심입니다.\n> where Selected\nSelected at (250, 250) size (200, 200) sprite Selected\n> ", output);
        Assert.Contains("BowlSlot2 at (0, -150) size (80, 80) texture saealsim3", output);
        // Step 4 begins with a target of 10 stirs.
        Assert.EndsWith("GameStep_4 초기화 팥죽 끓이기\nmaxShakeCount : 10\n선택된 State : Step_4\n", output);
    }

    [Fact]
    public void StirsCountToTheTargetThenTheResultComesHalfASecondLater()
    {
        string output = Host.Play("RedBean", Step4 + "look\nclick OnClickShake\nlook\n"
            + string.Concat(System.Linq.Enumerable.Repeat("click OnClickShake\n", 10)) + @"
look
wait 0.4
look
wait 0.1
look
click OnReStartButton
look");
        // The guide text again holds a literal backslash and n, and the target count falls by one
        // with every stir, from 10회 down to 00회.
        Assert.Contains("Text_Guide: 팥죽을 10번 저으면\\n다음으로 넘어가요.\nText_ShakeCount: 00\nText_TargetCount: 10회\n", output);
        Assert.Contains("Text_ShakeCount: 01\nText_TargetCount: 09회\n", output);
        // The eleventh stir is refused once the count has reached the target of 10.
        Assert.Contains("팥죽 흔들기 10\n> click OnClickShake\n팥죽 흔들기 횟수가 최대치입니다.", output);
        // At 0.4 s after the tenth stir the stirring screen is still up; the result appears only
        // after the further 0.1 s wait.
        Assert.Contains("Text_ShakeCount: 10\nText_TargetCount: 00회\n[OnClickShake]\n> wait 0.4\n> look\nText_Guide", output);
        Assert.Contains("> wait 0.1\n> look\nResultText: 맛있는 팥죽이 완성되었어요!\n[OnReStartButton]\n", output);
        Assert.EndsWith("> look\nTitle: 팥죽 만들기\n[OnStartButton]\n", output);
    }

    [Fact]
    public void ZeroShakeCountAsksForThirty()
    {
        using var session = new HostSession("RedBean");
        // A count of 0 set on the manager before step 4 is replaced by a target of 30.
        RedBeanGameManager.instance.cook_shake_count = 0;
        string output = session.Run(Step4 + "look");
        Assert.Contains("maxShakeCount : 30", output);
        Assert.Contains("Text_Guide: 팥죽을 30번 저으면\\n다음으로 넘어가요.\nText_ShakeCount: 00\nText_TargetCount: 30회\n", output);
    }
}
