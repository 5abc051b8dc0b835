using JegiKick;
using UnityEngine;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>The jegi kicking scene: intro, play, result and manual panels on one canvas.</summary>
    public static class JegiKick
    {
        public static void Build()
        {
            GameManager manager = null;
            Transform canvas = Canvas().transform;

            GameObject intro = Panel("Intro", canvas);
            Text("Title", intro.transform, "제기차기");
            Button("OnStartButton", intro.transform, () => manager.OnStartButton(), 0, -200);
            Button("OnManualButton", intro.transform, () => manager.OnManualButton(), 0, -300);

            GameObject play = Panel("Play", canvas);
            var gamePlay = play.AddComponent<GamePlay>();
            gamePlay.scoreText = Text("ScoreText", play.transform, "0", 0, 450);
            gamePlay.hearts = new GameObject[3];
            for (int i = 0; i < 3; i++) gamePlay.hearts[i] = Image("Heart" + (i + 1), play.transform, -850 + i * 80, 450, 60, 60).gameObject;
            GameObject character = Image("Character", play.transform, 0, -200, 200, 300).gameObject;
            character.AddComponent<Animator>().clipLength = 0.5f;
            gamePlay.character = character.AddComponent<Character>();
            gamePlay.jegi = Image("Jegi", play.transform, 0, 200, 60, 60).gameObject.AddComponent<Jegi>();

            GameObject resultObject = Panel("Result", canvas);
            var result = resultObject.AddComponent<Result>();
            Set(result, "scoreText", Text("ScoreText", resultObject.transform, "", 0, 200));
            Set(result, "kickCountText", Text("KickCountText", resultObject.transform, "", 0, 100));
            Set(result, "maxComboText", Text("MaxComboText", resultObject.transform, "", 0, 0));
            Button("OnResetButton", resultObject.transform, () => manager.OnResetButton(), 0, -200);

            GameObject manual = Manual(canvas);
            Button("CloseManual", manual.transform, () => manual.SetActive(false), 0, -450);

            manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.introPanel = intro;
            manager.playPanel = gamePlay;
            manager.resultPanel = result;
            manager.manualPanel = manual;
        }
    }
}
