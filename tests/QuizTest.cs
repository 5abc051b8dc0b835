/*
 * Runs the Quiz game in a HostSession, which stays open between commands, and inspects the live
 * scene between them. Helpers read the question rows from the QuizManager, the four answer labels
 * and the current row, and pick a right or wrong answer button from them. The tests cover the
 * random draw of ten rows, the answer panels, scoring across rounds and on restart, hint links,
 * test mode, a missing CSV file, the manual, and pointer states on an answer button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Play;
using Quiz;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static HostSession;

public class QuizTest
{
    /// <summary>
    /// FindObjectOfType searches the one static world, so this gives the rows of whichever
    /// QuizManager the open session built.
    /// </summary>
    static QuestionData[] Rows => UnityEngine.Object.FindObjectOfType<QuizManager>().questions;

    /// <summary>The CSV row of the question on screen (in test mode the answer follows the question).</summary>
    static QuestionData Current() => Rows.Single(r => TextOf("QuestionText").StartsWith(r.Question));

    /// <summary>
    /// The labels come back in button order, so index 0 is Answer1Label.
    /// </summary>
    static string[] Choices() => Enumerable.Range(1, 4).Select(i => TextOf("Answer" + i + "Label")).ToArray();

    /// <summary>The answer button that shows the right choice, or one that shows a wrong one.</summary>
    static string AnswerButton(bool right)
    {
        string correct = Current().CorrectAnswer;
        // The search finds the first label whose match with the correct answer equals the request.
        // With labels {B, A, C, D} and correct answer A, a request for the right answer gives
        // index 1 and "Answer2", and a request for a wrong one gives index 0 and "Answer1".
        int index = Array.FindIndex(Choices(), c => (c == correct) == right);
        return "Answer" + (index + 1);
    }

    /// <summary>Answers the questions from the current one on, each right or wrong as asked, and goes on after each.</summary>
    static void Answer(HostSession session, params bool[] right)
    {
        // Every answer is followed by Next, so after the tenth answer the result screen is
        // showing.
        foreach (bool r in right) session.Run($"click {AnswerButton(r)}\nclick OnNextButton");
    }

    static bool[] Times(int count, bool right) => Enumerable.Repeat(right, count).ToArray();

    [Fact]
    public void StartTakesTenRowsAtRandomWithTheirChoicesShuffled()
    {
        var orders = new List<string[]>();
        bool anyShuffled = false;
        // Two seeds are run so that the draw orders can be compared; the shuffle check may succeed
        // on either run.
        foreach (int seed in new[] { 0, 1 })
        {
            using var session = new HostSession("Quiz", seed);
            // The sheet must have more rows than the ten that are drawn, and must include rows
            // both with and without a hint URL.
            Assert.True(Rows.Length >= 12);
            Assert.Contains(Rows, r => r.Url != "");
            Assert.Contains(Rows, r => r.Url == "");
            session.Run("click OnStartButton");
            var order = new List<string>();
            for (int i = 1; i <= 10; i++)
            {
                Assert.Equal(i.ToString(), TextOf("QuestionNo"));
                QuestionData row = Current();
                var choices = new[] { row.CorrectAnswer, row.WrongAnswer1, row.WrongAnswer2, row.WrongAnswer3 };
                // Sorting both sides compares the labels as a multiset, so the displayed order
                // does not matter here.
                Assert.Equal(choices.OrderBy(c => c), Choices().OrderBy(c => c));
                anyShuffled |= !choices.SequenceEqual(Choices());
                order.Add(row.Id);
                Answer(session, true);
            }
            // Ten distinct ids show that no row was drawn twice within a round.
            Assert.Equal(10, order.Distinct().Count());
            orders.Add(order.ToArray());
        }
        Assert.True(anyShuffled);
        Assert.NotEqual(orders[0], orders[1]);
    }

    [Fact]
    public void RightAndWrongAnswersShowTheirPanelAndTheResultCountsTheRightOnes()
    {
        using var session = new HostSession("Quiz", 3);
        session.Run("click OnStartButton");
        Assert.False(IsActive("AnswerText"));

        QuestionData first = Current();
        session.Run("click " + AnswerButton(true));
        Assert.Equal("정답!", TextOf("AnswerText"));
        Assert.Equal(first.Explanation, TextOf("Explanation"));
        Assert.True(IsActive("RightImage"));
        Assert.False(IsActive("WrongImage"));

        session.Run("click OnNextButton");
        Assert.Equal("2", TextOf("QuestionNo"));
        Assert.False(IsActive("AnswerText"));
        QuestionData second = Current();
        session.Run("click " + AnswerButton(false));
        Assert.Equal($"정답은 {second.CorrectAnswer}!", TextOf("AnswerText"));
        Assert.Equal(second.Explanation, TextOf("Explanation"));
        Assert.False(IsActive("RightImage"));
        Assert.True(IsActive("WrongImage"));

        session.Run("click OnNextButton");
        // The first answer was right and the second wrong; these eight hold seven right ones, so
        // the count is 1 + 7 = 8 and the score is 8 × 10 = 80.
        Answer(session, true, false, true, true, true, true, true, true);
        Assert.False(IsActive("QuizPlay"));
        Assert.Equal("80", TextOf("ScoreText"));
        Assert.Equal("총 8개를 맞쳤어요!", TextOf("CorrectCountText"));

        string back = session.Run("click OnCloseButton\nlook");
        // Closing the result returns to the intro, which shows its title and its two buttons.
        Assert.EndsWith("> look\nTitle: 명절 퀴즈\n[OnStartButton]\n[ShowManual]\n", back);
    }

    [Fact]
    public void ASecondRoundCountsEachRightAnswerOnce()
    {
        using var session = new HostSession("Quiz");
        session.Run("click OnStartButton");
        Answer(session, Times(10, true));
        Assert.Equal("100", TextOf("ScoreText"));

        session.Run("click OnCloseButton\nclick OnStartButton");
        Assert.Equal("1", TextOf("QuestionNo"));
        // If the first round's ten right answers were carried over, the score would not be 10;
        // nine wrong answers and one right answer must give exactly 10 and a count of 1.
        Answer(session, Times(9, false));
        Answer(session, true);
        Assert.Equal("10", TextOf("ScoreText"));
        Assert.Equal("총 1개를 맞쳤어요!", TextOf("CorrectCountText"));
    }

    [Fact]
    public void RestartStartsTheListOver()
    {
        using var session = new HostSession("Quiz");
        session.Run("click OnStartButton");
        string firstQuestion = Current().Question;
        Answer(session, true, false);
        // The third question is answered but Next is not pressed, so Restart comes while an answer
        // panel is showing.
        session.Run("click " + AnswerButton(true));
        Assert.Equal("3", TextOf("QuestionNo"));

        session.Run("click OnRestartButton");
        Assert.Equal("1", TextOf("QuestionNo"));
        // Restart keeps the same drawn list and goes back to its first question, rather than
        // drawing a new list.
        Assert.Equal(firstQuestion, TextOf("QuestionText"));
        Assert.False(IsActive("AnswerText"));

        Answer(session, Times(10, true));
        // The two right answers given before Restart are dropped, so a full round of right answers
        // scores 100 and not 120.
        Assert.Equal("100", TextOf("ScoreText"));
        Assert.Equal("총 10개를 맞쳤어요!", TextOf("CorrectCountText"));
    }

    [Fact]
    public void HintOpensTheRowsUrlAndNothingWithoutOne()
    {
        using var session = new HostSession("Quiz");
        session.Run("click OnStartButton");
        int opened = 0, empty = 0;
        for (int i = 0; i < 10; i++)
        {
            QuestionData row = Current();
            string output = session.Run("click OnHintButton");
            // Rows with an empty URL print only the button log line, while the others also print
            // the OpenURL line.
            if (row.Url == "")
            {
                Assert.Equal("> click OnHintButton\n힌트버튼\n", output);
                empty++;
            }
            else
            {
                Assert.Equal($"> click OnHintButton\n힌트버튼\nOpenURL: {row.Url}\n", output);
                opened++;
            }
            Answer(session, true);
        }
        Assert.True(opened > 0 && empty > 0);
    }

    [Fact]
    public void TestModeShowsTheAnswerWithTheQuestion()
    {
        using var session = new HostSession("Quiz");
        // The flag is set after the session's first frame but before start, so the first question
        // is built in test mode.
        UnityEngine.Object.FindObjectOfType<QuizManager>().isTest = true;
        session.Run("click OnStartButton");
        QuestionData row = Current();
        Assert.Equal($"{row.Question}({row.CorrectAnswer})", TextOf("QuestionText"));
    }

    [Fact]
    public void MissingCsvLeavesTheWarning()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "Quiz", "QuizData.csv");
        // The file is moved aside and restored in finally, so the later tests in the run still
        // find the CSV even if an assert fails.
        File.Move(path, path + ".away");
        try
        {
            string output = Host.Play("Quiz", "look");
            Assert.Contains("Warning: CSV 파일을 찾을 수 없습니다: ", output);
            Assert.Contains("Quiz/QuizData.csv\n", output);
        }
        finally { File.Move(path + ".away", path); }
    }

    [Fact]
    public void ManualOpensFromTheIntroAndTheQuiz()
    {
        using var session = new HostSession("Quiz");
        Assert.False(IsActive("ManualImage"));
        session.Run("click ShowManual");
        Assert.Equal("manual_pc", Find("ManualImage").GetComponent<Image>().sprite.name);
        session.Run("click HideManual");
        Assert.False(IsActive("ManualImage"));
        session.Run("click OnStartButton\nclick OnManualButton");
        Assert.True(IsActive("ManualImage"));
    }

    [Fact]
    public void AnswerButtonFollowsThePointerAndAReleaseOutsideIsNoClick()
    {
        using var session = new HostSession("Quiz");
        session.Run("click OnStartButton");
        GameObject answer = Find("Answer1");
        var button = answer.GetComponent<UIButton>();
        var image = answer.GetComponent<Image>();
        var label = (RectTransform)Find("Answer1Label").transform;
        // The inside event is placed at the button's own screen point, and the outside event at
        // the screen's origin.
        var inside = new PointerEventData { position = Engine.ScreenPoint(answer) };
        var outside = new PointerEventData { position = Vector2.zero };

        // Normal state is the 500 × 150 sprite with the label at y 4; hover grows it to 520 × 160
        // and raises the label to 8, and press shrinks it to 500 × 140 with the label at 0.
        Assert.Equal(("answer_normal", new Vector2(500, 150), 4f), (image.sprite.name, image.rectTransform.sizeDelta, label.anchoredPosition.y));
        button.OnPointerEnter(inside);
        Assert.Equal(("answer_hover", new Vector2(520, 160), 8f), (image.sprite.name, image.rectTransform.sizeDelta, label.anchoredPosition.y));
        button.OnPointerDown(inside);
        Assert.Equal(("answer_pressed", new Vector2(500, 140), 0f), (image.sprite.name, image.rectTransform.sizeDelta, label.anchoredPosition.y));
        // Releasing the pointer away from the button restores the normal look and does not answer.
        button.OnPointerUp(outside);
        Assert.Equal(("answer_normal", new Vector2(500, 150), 4f), (image.sprite.name, image.rectTransform.sizeDelta, label.anchoredPosition.y));
        Assert.False(IsActive("AnswerText"));

        // A click at screen point (0, 0) misses the button, so no answer is given; a click with no
        // point does answer, and the button is left showing its hover sprite.
        session.Run("click Answer1 0 0");
        Assert.False(IsActive("AnswerText"));
        session.Run("click Answer1");
        Assert.True(IsActive("AnswerText"));
        Assert.Equal("answer_hover", image.sprite.name);
    }
}
