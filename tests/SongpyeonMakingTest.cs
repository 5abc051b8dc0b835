/*
 * Plays the songpyeon making game through Host.Play command scripts and checks the printed output
 * of its four steps: picking three fillings, picking one main and one sub dough ingredient,
 * picking a shape, and steaming until stopped. The script constants build on each other, so a test
 * can start at a later step by replaying good choices for the earlier ones. Each step's next
 * button refuses to advance and shows an alert until that step's picks are complete. A restart
 * returns to the intro with every step's picks and the cooking progress cleared.
 */
using Play;
using UnityEngine;
using Xunit;

public class SongpyeonMakingTest
{
    // The best choices: 강낭콩, 설탕, 볶은 깨; 멥쌀가루 and 물; the second shape (renamed "1" by step 3).
    const string Fill = "click Ingredient1\nclick Ingredient3\nclick Ingredient8\nclick OnClickNextStep\n";
    /// <summary>
    /// Each constant extends the one before it, so Step4 leaves the game on the steaming step, as
    /// the shape test's last output line shows.
    /// </summary>
    const string Step2 = "click OnStartButton\n" + Fill;
    const string Step3 = Step2 + "click Main1\nclick Sub1\nclick OnClickNextStep\n";
    const string Step4 = Step3 + "click 1\nclick OnClickNextStep\n";

    static string Play(string commands) => Host.Play("SongpyeonMaking", commands);

    [Fact]
    public void IngredientClicksFillSlotsAlertAndClear()
    {
        Play("click OnStartButton\nclick Ingredient5");
        // This first script runs only to check that an ingredient click plays the clip named
        // button; lastPlayed is read with ?. so a missing clip fails the Equal instead of
        // throwing.
        Assert.Equal("button", Object.FindObjectOfType<AudioSource>().lastPlayed?.name);

        string output = Play(@"
click OnStartButton
where Active
click OnClickNextStep
where AlertText
click Ingredient1
click Ingredient1
where AlertText
click Ingredient3
where Slot2
click OnClickNextStep
where AlertText
click OnClickClearSelectedIngredient
where Slot1
click Ingredient2
click Ingredient4
click Ingredient6
click Ingredient7
where Slot1
where Slot3");
        // Active is at (-300, 480) on step 1 and at (300, 480) on step 4 in the steaming test, so
        // its x follows the step shown.
        Assert.Contains("> where Active\nActive at (-300, 480)", output);
        Assert.Contains("> click OnClickNextStep\n> where AlertText\nAlertText at (0, 0) size (300, 60) text \"재료를 3개 선택해 주세요.\"", output);
        // A second click on an ingredient already taken logs it and raises the already-chosen
        // alert instead of taking another slot.
        Assert.Contains("이미 선택된 재료입니다: 강낭콩\n> where AlertText\nAlertText at (0, 0) size (300, 60) text \"이미 선택한 재료예요.\"", output);
        Assert.Contains("Slot2 at (0, -250) size (100, 100) texture 설탕_selected", output);
        // After the clear, Slot1 is inactive, so clearing hides the slot objects rather than
        // blanking their textures.
        Assert.Contains("> where Slot1\nerror: no active object Slot1", output);
        // After the clear the slots fill from the first again, and a fourth pick is refused.
        Assert.Contains("> click Ingredient7\n재료 선택 초과", output);
        // The three picks after the clear land in slots 1 to 3 in click order, each slot texture
        // naming its ingredient with a _selected suffix.
        Assert.Contains("Slot1 at (-200, -250) size (100, 100) texture 고추장_selected", output);
        Assert.Contains("Slot3 at (200, -250) size (100, 100) texture 멸치_selected", output);
    }

    [Fact]
    public void DoughTakesOneMainAndOneSub()
    {
        // Main1 clicked while Main2 is chosen is refused as a duplicate, and Main2 clicked again
        // raises the already-chosen alert, so main keeps Main2's texture.
        string output = Play(Step2 + @"
click OnClickNextStep
where AlertText
click Main2
click Main1
click Main2
where AlertText
where main
click OnClickNextStep
where AlertText
click Sub1
click Sub2
where sub
click OnClickNextStep");
        Assert.Contains("> click OnClickNextStep\n> where AlertText\nAlertText at (0, 0) size (300, 60) text \"재료를 2개 선택해 주세요.\"", output);
        Assert.Contains("> click Main1\n메인 재료선택 중복", output);
        Assert.Contains("이미 선택된 재료입니다: 찹쌀가루\n> where AlertText\nAlertText at (0, 0) size (300, 60) text \"이미 선택한 재료예요.\"", output);
        Assert.Contains("main at (-100, -250) size (100, 100) texture 찹쌀가루", output);
        // With only the main picked, the next button still shows the two-pick alert; Sub2 after
        // Sub1 is refused the same way a second main is.
        Assert.Contains("> where AlertText\nAlertText at (0, 0) size (300, 60) text \"재료를 2개 선택해 주세요.\"\n> click Sub1", output);
        Assert.Contains("> click Sub2\n부재료선택 중복", output);
        Assert.Contains("sub at (100, -250) size (100, 100) texture 물", output);
        // The last line shows the step state moved to Step_3 once one main and one sub are in.
        Assert.EndsWith("선택된 State : Step_3\n", output);
    }

    [Fact]
    public void ShapeClickMarksItAndShowsItInThePot()
    {
        // After clicking shape 2, its animator gets the Selected trigger while shape 0 gets Idle,
        // and only the pot image for the chosen shape is active.
        string output = Play(Step3 + @"
click OnClickNextStep
where AlertText
click 2
where 2
where 0
where Pot
where PotShape0
where PotShape2
click OnClickNextStep");
        Assert.Contains("text \"송편 모양을 선택해 주세요.\"", output);
        Assert.Matches("\n2 at .* sprite Shape3 animator .* trigger \"Selected\"\n", output);
        Assert.Matches("\n0 at .* sprite Shape1 animator .* trigger \"Idle\"\n", output);
        Assert.Contains("> where PotShape0\nerror: no active object PotShape0", output);
        Assert.Contains("PotShape2 at (0, -150) size (100, 100) sprite PotShape2", output);
        Assert.EndsWith("GameStep_4 초기화 송편 찌기\n선택된 State : Step_4\n", output);
    }

    [Fact]
    public void SteamingFillsTheSliderAndStopShowsTheBestResult()
    {
        // Progress fills at about 0.15 a second: 5 seconds give slider 0.753 and doneness 75 in
        // the log, 1 second gives 15, and 12 seconds show 1.5.
        string output = Play(Step4 + @"
where Active
where SteamShape1
where SteamShape0
wait 5
where CookingProgress
click OnClickStopCooking
look
where FinalImage");
        Assert.Contains("> where Active\nActive at (300, 480)", output);
        Assert.Contains("SteamShape1 at (0, 0) size (100, 100) sprite SteamShape1", output);
        Assert.Contains("error: no active object SteamShape0", output);
        Assert.Contains("CookingProgress at (0, 300) size (800, 40) slider 0.753", output);
        // The log lists the count of correct fillings, whether the sub is valid, the doneness and
        // the chosen shape; with Step4's picks stopped at 75 the score is 100.
        Assert.Contains("정상 재료 갯수:3\n정상 서브재료 유효 여부:True\n송편 익힘 정도:75\n선택된 송편모양:1", output);
        Assert.Contains("> look\nText_FinalScore: 100\nText_FinalMessage: 최고의 송편이에요!\n[OnReStartButton]\n", output);
        Assert.Contains("FinalImage at (0, 150) size (320, 200) sprite final_shape1", output);
    }

    [Fact]
    public void RestartGoesToIntroAndReplayStartsEveryStepAfresh()
    {
        // After a restart every next button refuses again until its own picks are made, so none of
        // the first game's choices carry over.
        string output = Play(Step4 + @"
click OnClickStopCooking
click OnReStartButton
look
click OnStartButton
where Slot1
" + Fill + @"click OnClickNextStep
where AlertText
click Main1
click Sub1
click OnClickNextStep
click OnClickNextStep
where AlertText
click 0
click OnClickNextStep
where CookingProgress");
        Assert.Contains("> look\nTitle: 송편 만들기\n[OnStartButton]\n[ShowManual]\n", output);
        Assert.Contains("> where Slot1\nerror: no active object Slot1", output);
        // No fourth-pick refusal appears, so the restart emptied the filling slots before the
        // three new picks.
        Assert.DoesNotContain("재료 선택 초과", output);
        Assert.Contains("text \"재료를 2개 선택해 주세요.\"", output);
        Assert.Contains("text \"송편 모양을 선택해 주세요.\"", output);
        // The slider restarting at 0.003 shows the cooking progress was reset along with the
        // picks.
        Assert.EndsWith("CookingProgress at (0, 300) size (800, 40) slider 0.003\n", output);
    }

    [Fact]
    public void EveryScoreBranchHasItsTagAndMessage()
    {
        // Two right fillings, a wrong main, steamed past the end: 20 + 10 + 10. Then none right,
        // the right dough, stopped early: 10 + 30 + 10.
        string output = Play(@"
click OnStartButton
click Ingredient1
click Ingredient2
click Ingredient3
click OnClickNextStep
click Main2
click Sub1
click OnClickNextStep
click 0
click OnClickNextStep
wait 12
where CookingProgress
click OnClickStopCooking
look
click OnReStartButton
click OnStartButton
click Ingredient2
click Ingredient4
click Ingredient5
click OnClickNextStep
click Main1
click Sub1
click OnClickNextStep
click 2
click OnClickNextStep
wait 1
click OnClickStopCooking
look");
        Assert.Contains("slider 1.5", output);
        // The message holds literal backslash-n sequences, printed as they stand rather than as
        // line breaks.
        Assert.Contains("Text_FinalScore: 40\nText_FinalMessage: 속 재료와 반죽이\\n조금 이상하고,\\n너무 오래 찐 것 같아요!", output);
        // This log belongs to the second round: no correct fillings, a valid sub and doneness 15
        // after its one-second wait.
        Assert.Contains("정상 재료 갯수:0\n정상 서브재료 유효 여부:True\n송편 익힘 정도:15", output);
        Assert.Contains("Text_FinalScore: 50\nText_FinalMessage: 속 재료가 조금\\n이상하고, 덜 찐 것 같아요!", output);
    }
}
