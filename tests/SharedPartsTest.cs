/*
 * Checks three pieces shared across the games: the step result panel, the joystick's resizing
 * after a screen change, and the score popups. The first and third tests reach components directly
 * after building a Host or resetting the Engine. The joystick test also reads Host.Play's text
 * log. Time moves forward only through Engine.Frame calls at Host.FrameTime.
 */
using Play;
using TMPro;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class SharedPartsTest
{
    [Fact]
    public void PlayStepResultShowsTheStepsOutcomeAndOneOfEachPair()
    {
        // Constructing the Host builds the Weeding scene; the panel is then reached through
        // Weeding.GameManaager's static instance, so that instance must be set by now.
        new Host("Weeding");
        PlayStepResult panel = Weeding.GameManaager.instance.playPanel.resultPanel;
        // SetShow takes the step number and whether it succeeded; index 0 of the images and
        // buttons is the success pair and index 1 the failure pair, and only one pair is shown at
        // a time.
        panel.SetShow(2, true);
        // The texts are joined with a single space only before the button text, so the step text
        // carries its own trailing space before the result.
        Assert.Equal("2단계 성공! 다음 단계로", panel.stepText.text + panel.resultText.text + " " + panel.buttonText.text);
        Assert.True(panel.resultImages[0].gameObject.activeSelf && panel.buttons[0].activeSelf);
        Assert.False(panel.resultImages[1].gameObject.activeSelf || panel.buttons[1].activeSelf);
        panel.SetShow(3, false);
        Assert.Equal("3단계 실패! 결과 보기", panel.stepText.text + panel.resultText.text + " " + panel.buttonText.text);
        Assert.True(panel.resultImages[1].gameObject.activeSelf && panel.buttons[1].activeSelf);
        Assert.False(panel.resultImages[0].gameObject.activeSelf || panel.buttons[0].activeSelf);
    }

    [Fact]
    public void ScreenSizeChangeRepositionsTheJoystickAtTheEndOfThatFrame()
    {
        string output = Host.Play("SongpyeonEating", "where Joystick\nscreen 1000 800\nwhere Joystick\nscreen 1920 1080\nwhere Joystick");
        // Joystick size is a fifth of the screen height and its position a fixed share of the
        // screen: at 1000 by 800 that gives 160 and (-350, -200), and at 1920 by 1080 it gives 216
        // and (-672, -270).
        Assert.Contains("> screen 1000 800\n> where Joystick\nJoystick at (-350, -200) size (160, 160)", output);
        Assert.EndsWith("> where Joystick\nJoystick at (-672, -270) size (216, 216) sprite Joystick\n", output);

        new Host("SongpyeonEating");
        var joystick = (RectTransform)Object.FindObjectOfType<UltimateJoystick>().transform;
        // Right after SetScreen the size still reads the 1920 by 1080 value of 216; only after one
        // frame does it become 120, a fifth of 600.
        Engine.SetScreen(800, 600);
        Assert.Equal(new Vector2(216, 216), joystick.sizeDelta);
        Engine.Frame(Host.FrameTime);
        Assert.Equal(new Vector2(120, 120), joystick.sizeDelta);
    }

    [Fact]
    public void ScorePopupsShowTheSignedScoreRiseFadeAndGo()
    {
        // The popups are built by hand after Engine.Reset rather than through a Host, each with
        // the TextMeshProUGUI its Score writes to.
        Engine.Reset(0);
        var jegi = new GameObject("JegiScore", typeof(TextMeshProUGUI), typeof(JegiKick.Score));
        var eating = new GameObject("EatingScore", typeof(TextMeshProUGUI), typeof(SongpyeonEating.Score));
        // A positive score gets a plus sign and a negative one keeps its minus, as the next two
        // assertions check.
        jegi.GetComponent<JegiKick.Score>().SetScore(20);
        eating.GetComponent<SongpyeonEating.Score>().SetScore(-5);
        var texts = new[] { jegi.GetComponent<TextMeshProUGUI>(), eating.GetComponent<TextMeshProUGUI>() };
        Assert.Equal("+20", texts[0].text);
        Assert.Equal("-5", texts[1].text);
        // After 30 frames both popups sit near y 50 and about half faded, so both Score types rise
        // and fade at the same rate.
        for (int i = 0; i < 30; i++) Engine.Frame(Host.FrameTime);
        foreach (TextMeshProUGUI text in texts)
        {
            Assert.InRange(text.transform.position.y, 49f, 51f);
            Assert.InRange(text.color.a, 0.48f, 0.52f);
        }
        // Both still exist after 54 frames and are destroyed by 66; Unity's overloaded == then
        // reports the destroyed objects as null.
        for (int i = 0; i < 24; i++) Engine.Frame(Host.FrameTime);
        Assert.True(jegi != null && eating != null);
        for (int i = 0; i < 12; i++) Engine.Frame(Host.FrameTime);
        Assert.True(jegi == null && eating == null);
    }
}
