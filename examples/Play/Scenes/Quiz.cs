using Quiz;
using UnityEngine;
using UnityEngine.Events;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>
    /// The holiday quiz scene: intro, manual, the quiz with its four answer buttons and right/wrong panel,
    /// and the result panel. The questions come from StreamingAssets/Quiz/QuizData.csv.
    /// </summary>
    public static class Quiz
    {
        public static void Build()
        {
            QuizManager manager = null;
            Transform canvas = Canvas().transform;

            GameObject intro = Panel("Intro", canvas);
            Text("Title", intro.transform, "명절 퀴즈", 0, 200);
            Button("OnStartButton", intro.transform, () => manager.OnStartButton(), 0, -200);
            Button("ShowManual", intro.transform, () => manager.ShowManual(), 0, -300);

            GameObject playObject = Panel("QuizPlay", canvas);
            var quizPlay = playObject.AddComponent<QuizPlay>();
            quizPlay.questionNo = Tmp("QuestionNo", playObject.transform, "", -700, 400);
            quizPlay.questionText = Tmp("QuestionText", playObject.transform, "", 0, 300);
            quizPlay.answerItems = new UIButton[4];
            for (int i = 0; i < 4; i++)
                quizPlay.answerItems[i] = AnswerButton("Answer" + (i + 1), playObject.transform, i % 2 == 0 ? -300 : 300, i < 2 ? 50 : -150);
            Button("OnHintButton", playObject.transform, () => quizPlay.OnHintButton(), 700, 400);
            Button("OnRestartButton", playObject.transform, () => quizPlay.OnRestartButton(), 700, -450);
            Button("OnManualButton", playObject.transform, () => quizPlay.OnManualButton(), 700, 300);

            // The right/wrong panel lies over the question.
            GameObject answerPanel = Panel("AnswerPanel", playObject.transform);
            quizPlay.resultPanel = answerPanel;
            quizPlay.resultImage = new GameObject[]
            {
                Image("RightImage", answerPanel.transform, 0, 250, 300, 300).gameObject,
                Image("WrongImage", answerPanel.transform, 0, 250, 300, 300).gameObject,
            };
            quizPlay.resultText = Tmp("AnswerText", answerPanel.transform, "", 0, 50);
            quizPlay.resultDescription = Tmp("Explanation", answerPanel.transform, "", 0, -50);
            Button("OnNextButton", answerPanel.transform, () => quizPlay.OnNextButton(), 0, -300);

            GameObject resultObject = Panel("Result", canvas);
            var result = resultObject.AddComponent<ResultManager>();
            result.scoreText = Text("ScoreText", resultObject.transform, "", 0, 200);
            result.correctCountText = Text("CorrectCountText", resultObject.transform, "", 0, 100);
            Button("OnCloseButton", resultObject.transform, () => result.OnCloseButton(), 0, -200);

            // Saved hidden in the scene: the quiz manager does not hide it at start.
            GameObject manual = Manual(canvas);
            Button("HideManual", manual.transform, () => manager.HideManual(), 0, -450);
            manual.SetActive(false);

            manager = new GameObject("QuizManager").AddComponent<QuizManager>();
            manager.introPanel = intro;
            manager.manualPanel = manual;
            manager.quizPlay = quizPlay;
            manager.resultPanel = result;
        }

        /// <summary>An answer: an image with a UIButton and its label; each pointer state has a sprite of its own size.</summary>
        static UIButton AnswerButton(string name, Transform parent, float x, float y)
        {
            GameObject go = Image(name, parent, x, y, 500, 150).gameObject;
            Tmp(name + "Label", go.transform, "", 0, 4);
            var button = go.AddComponent<UIButton>();
            button.onClick = new UnityEvent();
            Set(button, "normalSprite", Sprite("answer_normal", 500, 150));
            Set(button, "hoverSprite", Sprite("answer_hover", 520, 160));
            Set(button, "pressedSprite", Sprite("answer_pressed", 500, 140));
            return button;
        }
    }
}
