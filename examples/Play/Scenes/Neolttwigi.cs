using Neolttwigi;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>The seesaw jumping scene: intro, manual, play and result panels on one canvas.</summary>
    public static class Neolttwigi
    {
        public static void Build()
        {
            GameManager manager = null;
            Transform canvas = Canvas().transform;

            GameObject intro = Panel("Intro", canvas);
            Text("Title", intro.transform, "널뛰기");
            Button("OnStartButton", intro.transform, () => manager.OnStartButton(), 0, -200);
            Button("ShowManual", intro.transform, () => manager.ShowManual(), 0, -300);

            GameObject play = Panel("GamePlay", canvas);
            var gamePlay = play.AddComponent<GamePlay>();
            var area = (RectTransform)Obj("Area", play.transform, 0, -100, 1600, 700).transform;
            var anchor = (RectTransform)Obj("LandedAnchor", area, 0, -300, 10, 10).transform;
            gamePlay.player = Player("Player", area, anchor, -400);
            gamePlay.npcPlayer = Player("Partner", area, anchor, 400);
            gamePlay.neolttwigiAnimator = Image("Seesaw", area, 0, -320, 1000, 60).gameObject.AddComponent<Animator>();
            var slider = Obj("JumpPowerSlider", play.transform, -800, 0, 40, 400).AddComponent<Slider>();
            slider.maxValue = 100;
            gamePlay.jumpPowerSlider = slider;
            gamePlay.gameTimerText = Tmp("GameTimerText", play.transform, "", 0, 480);
            gamePlay.scoreText = Tmp("ScoreText", play.transform, "000", 700, 480);
            gamePlay.addedScoreText = Tmp("AddedScoreText", play.transform, "", 700, 400);

            GameObject tester = Image("Player2", play.transform, 800, -400, 100, 150).gameObject;
            var controller2 = tester.AddComponent<PlayerController2>();
            controller2.animator = tester.AddComponent<Animator>();

            GameObject resultObject = Panel("GameOver", canvas);
            var gameOver = resultObject.AddComponent<GameOver>();
            gameOver.scoreText = Tmp("ScoreText", resultObject.transform, "", 0, 200);
            gameOver.successCountText = Tmp("SuccessCountText", resultObject.transform, "", 0, 50);
            Button("OnReStartButton", resultObject.transform, () => manager.OnReStartButton(), 0, -200);

            GameObject manual = Panel("Manual", canvas);
            Image("ManualImage", manual.transform, 0, 0, 1200, 800);
            Button("HideManual", manual.transform, () => manager.HideManual(), 0, -450);

            manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.introPanel = intro;
            manager.manualPanel = manual;
            manager.gamePlay = gamePlay;
            manager.gameOver = gameOver;
        }

        static PlayerController Player(string name, RectTransform area, RectTransform anchor, float x)
        {
            GameObject go = Image(name, area, x, 0, 150, 250).gameObject;
            go.AddComponent<Animator>();
            var player = go.AddComponent<PlayerController>();
            player.area = area;
            player.landedAnchor = anchor;
            return player;
        }
    }
}
