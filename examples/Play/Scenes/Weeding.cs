/*
 * Builds the weeding scene on one canvas: intro, play, result and manual panels, then a
 * GameManaager created last and given them. The play panel gets a step label, thirty count marks,
 * a timer, a parent for weeds and a character with physics components. A step result panel with
 * next and restart buttons is nested inside it. A single weed template under the inactive Prefabs
 * holder, its sprites and the two count sprites are handed to GamePlay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Weeding;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>The weeding scene: intro, manual, play (with its step result panel) and result panels on one canvas.</summary>
    public static class Weeding
    {
        public static void Build()
        {
            GameManaager manager = null;
            Transform canvas = Canvas().transform;
            var prefabs = Obj("Prefabs");
            prefabs.SetActive(false);

            GameObject intro = Panel("Intro", canvas);
            Text("Title", intro.transform, "벌초하기");
            Button("OnStartButton", intro.transform, () => manager.OnStartButton(), 0, -200);
            Button("OnManualButton", intro.transform, () => manager.OnManualButton(), 0, -300);

            GameObject play = Panel("GamePlay", canvas);
            var gamePlay = play.AddComponent<GamePlay>();
            gamePlay.step = Tmp("StageText", play.transform, "", 0, 480);
            gamePlay.countParent = Obj("Counts", play.transform, -350, 400, 1200, 40);
            // Thirty marks, each 30 wide, step by 40 from x -580 to 580, leaving 10 between marks
            // across the 1200 wide Counts row; each has its own Animator.
            for (int i = 0; i < 30; i++)
                Image("Count" + (i + 1), gamePlay.countParent.transform, -580 + i * 40, 0, 30, 30).gameObject.AddComponent<Animator>();
            gamePlay.timeSlider = Obj("TimeSlider", play.transform, 600, 480, 400, 30).AddComponent<Slider>();
            gamePlay.timeText = Tmp("TimeText", play.transform, "", 850, 480);
            gamePlay.weedParent = Obj("Weeds", play.transform, 0, -210, 1600, 300).transform;
            GameObject character = Image("Character", play.transform, 0, -200, 200, 200).gameObject;
            character.AddComponent<Animator>().clipLength = 0.5f;
            character.AddComponent<BoxCollider2D>();
            // Unity only reports a 2D trigger contact when one side has a Rigidbody2D; the
            // character carries it, and the weeds have only colliders.
            character.AddComponent<Rigidbody2D>();
            gamePlay.character = character.AddComponent<GameCharacter>();
            Button("OnHomeButton", play.transform, () => gamePlay.OnHomeButton(), 850, 400);

            GameObject weed = Image("Weed", prefabs.transform, 0, 0, 120, 120).gameObject;
            // The engine's Instantiate copies the tag, so every weed made from this template is
            // tagged Weed too.
            weed.tag = "Weed";
            weed.AddComponent<BoxCollider2D>();
            // Three sprites in this order: weed1, weed2 and a shorter 120 by 80 weed_cut.
            weed.AddComponent<Weed.Weed>().weedSpriteList = new List<Sprite> { Sprite("weed1", 120, 120), Sprite("weed2", 120, 120), Sprite("weed_cut", 120, 80) };
            gamePlay.weedPrefab = weed;
            gamePlay.clearImage = Sprite("count_clear", 30, 30);
            gamePlay.defaultImage = Sprite("count_default", 30, 30);

            // Made a child of the play panel, so hiding the play panel hides this as well.
            GameObject stepPanel = Panel("StepResult", play.transform);
            var stepResult = stepPanel.AddComponent<PlayStepResult>();
            stepResult.stepText = Tmp("StepText", stepPanel.transform, "", -100, 100);
            stepResult.resultText = Tmp("ResultText", stepPanel.transform, "", 100, 100);
            stepResult.resultImages = new[] { Image("SuccessImage", stepPanel.transform, 0, 250), Image("FailImage", stepPanel.transform, 0, 250) };
            GameObject next = Button("OnNextStepButton", stepPanel.transform, () => gamePlay.OnNextStepButton(), 0, -150).gameObject;
            stepResult.buttonText = Tmp("ButtonText", next.transform);
            // The next and restart buttons share the spot (0, -150); the next button's label is
            // the ButtonText child made above.
            stepResult.buttons = new[] { next, Button("OnRestartButton", stepPanel.transform, () => gamePlay.OnRestartButton(), 0, -150).gameObject };
            gamePlay.resultPanel = stepResult;

            GameObject resultObject = Panel("Result", canvas);
            var result = resultObject.AddComponent<ResultManager>();
            result.totalTimeText = Tmp("TotalTimeText", resultObject.transform, "", 0, 100);
            Button("OnHomeButton", resultObject.transform, () => result.OnHomeButton(), 0, -200);

            GameObject manual = Manual(canvas);
            Button("CloseManual", manual.transform, () => manual.SetActive(false), 0, -450);

            manager = new GameObject("GameManager").AddComponent<GameManaager>();
            manager.introPanel = intro;
            manager.playPanel = gamePlay;
            manager.resultPanel = result;
            manager.manualPanel = manual;
        }
    }
}
