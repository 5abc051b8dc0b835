/*
 * Builds the spot the difference scene on one canvas and hands the finished panels to a
 * GameManager created last. Each button's lambda reads the local manager variable only when
 * clicked, so buttons can be made before the manager exists. The play panel's GamePlay is wired to
 * the picture container, energy icons, timer and score. It also gets one stage entry for each
 * picture box that Stage builds under an inactive holder.
 */
using System.Collections.Generic;
using SpotTheDifference;
using UnityEngine;
using UnityEngine.UI;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>The spot the difference scene: intro, manual, play and result panels, and the stages' picture prefabs.</summary>
    public static class SpotTheDifference
    {
        public static void Build()
        {
            // Stays null while the panels are built; the lambdas capture the variable, not its
            // value, so clicks reach the manager assigned at the end.
            GameManager manager = null;
            Transform canvas = Canvas().transform;

            GameObject intro = Panel("Intro", canvas);
            Text("Title", intro.transform, "틀린그림찾기");
            Button("OnStartButton", intro.transform, () => manager.OnStartButton(), 0, -200);
            Button("ShowManual", intro.transform, () => manager.ShowManual(), 0, -300);

            GameObject play = Panel("GamePlay", canvas);
            var gamePlay = play.AddComponent<GamePlay>();
            GameObject container = Obj("PictureContainer", play.transform, 0, -50, 1700, 800);
            // The engine's Click refuses a target that has an enabled CanvasGroup above it with
            // blocksRaycasts off, so this group can shut off input for everything placed in the
            // container.
            container.AddComponent<CanvasGroup>();
            gamePlay.pictureContainer = container.transform;
            Image("dummyIconSuccess", container.transform, 0, 0, 80, 80).gameObject.SetActive(false);
            GameObject wrong = Image("dummyIconWrong", container.transform, 0, 0, 80, 80).gameObject;
            wrong.AddComponent<CanvasGroup>();
            wrong.SetActive(false);

            GameObject energy = Obj("EnergyIcons", play.transform, -700, 450, 300, 80);
            energy.AddComponent<Animator>();
            // Energy1 to Energy3 land at x -100, 0 and 100, each with a child Active image of the
            // same 80 by 80 size over it.
            for (int i = 0; i < 3; i++)
                Image("Active", Image("Energy" + (i + 1), energy.transform, -100 + i * 100, 0, 80, 80).transform, 0, 0, 80, 80);
            gamePlay.energyIcons = energy.transform;
            gamePlay.gameTimerSlider = Obj("GameTimerSlider", play.transform, 0, 450, 800, 30).AddComponent<Slider>();
            gamePlay.gameTimerText = Tmp("GameTimerText", play.transform, "", 0, 400);
            GameObject scoreBox = Image("ScoreBox", play.transform, 700, 450, 200, 80).gameObject;
            scoreBox.AddComponent<Animator>();
            gamePlay.currentScoreText = Tmp("ScoreText", scoreBox.transform);

            GameObject prefabs = Obj("Prefabs");
            // Only the holder is inactive: each picture box under it keeps activeSelf true, so a
            // copy made by the engine's Instantiate and placed under an active parent wakes and
            // shows.
            prefabs.SetActive(false);
            gamePlay.stageInstanceList = new List<GamePlay.StageInstance>();
            for (int s = 1; s <= 2; s++)
                gamePlay.stageInstanceList.Add(new GamePlay.StageInstance { prefabList = new List<PictureBox> { Stage(prefabs.transform, s) } });

            GameObject resultObject = Panel("GameOver", canvas);
            var gameOver = resultObject.AddComponent<GameOver>();
            gameOver.successEffectObject = Image("SuccessEffect", resultObject.transform, 0, 100, 600, 300).gameObject;
            gameOver.failEffectObject = Image("FailEffect", resultObject.transform, 0, 100, 600, 300).gameObject;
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

        /// <summary>A picture pair prefab: the main and the sub picture, with three spots in the sub one.</summary>
        static PictureBox Stage(Transform prefabs, int stage)
        {
            // Both pictures are 780 wide at x -400 and 400, so they span -790 to -10 and 10 to 790
            // inside the 1600 wide box, 20 apart.
            GameObject box = Obj("PictureBox", prefabs, 0, 0, 1600, 700);
            Image("Picture_Main", box.transform, -400, 0, 780, 700).sprite = Sprite($"Stage{stage}_Main", 780, 700);
            Image sub = Image("Picture_Sub", box.transform, 400, 0, 780, 700);
            sub.sprite = Sprite($"Stage{stage}_Sub", 780, 700);
            // Three spot buttons with no click action go on the sub picture at (-250, 100), (-50,
            // 50) and (150, 0), each resized to 80 by 80.
            for (int i = 0; i < 3; i++)
                ((RectTransform)Button("Spot" + (i + 1), sub.transform, null, -250 + i * 200, 100 - i * 50).transform).sizeDelta = new Vector2(80, 80);
            return box.AddComponent<PictureBox>();
        }
    }
}
