/*
 * Builds the yut fortune scene on one canvas and gives the intro, play, result and manual panels
 * to a GameManaager created last. The play panel holds five slot texts, the throw image with its
 * one second animator, and a nested YutResult panel. That panel has four stick images, a text and
 * a button that calls gamePlay.OnNextPlay. The result panel repeats the five slots in a second row
 * and adds a description text.
 */
using UnityEngine;
using UnityEngine.UI;
using YutDivination;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>
    /// The yut fortune scene: intro, manual, five throws with the throw animation and the sticks, and the
    /// result with the fortune of the five. The fortunes come from StreamingAssets/YutDivination/YutDivination.csv.
    /// </summary>
    public static class YutDivination
    {
        public static void Build()
        {
            GameManaager manager = null;
            Transform canvas = Canvas().transform;

            GameObject intro = Panel("Intro", canvas);
            Text("Title", intro.transform, "윷점", 0, 200);
            Button("OnStartButton", intro.transform, () => manager.OnStartButton(), 0, -200);
            Button("OnManualButton", intro.transform, () => manager.OnManualButton(), 0, -300);

            GameObject playObject = Panel("GamePlay", canvas);
            var gamePlay = playObject.AddComponent<GamePlay>();
            gamePlay.resultTexts = new Text[5];
            // Five slots at x -400, -200, 0, 200 and 400, each starting as ?.
            for (int i = 0; i < 5; i++) gamePlay.resultTexts[i] = Text("Slot" + (i + 1), playObject.transform, "?", -400 + i * 200, 400);
            GameObject throwObject = Image("Throw", playObject.transform, 0, 50, 600, 400).gameObject;
            gamePlay.animator = throwObject.AddComponent<Animator>();
            gamePlay.animator.clipLength = 1f;
            Button("OnPlayButton", playObject.transform, () => gamePlay.OnPlayButton(), 0, -400);

            // The thrown sticks, shown over the throw once it has played through.
            GameObject resultObject = Panel("YutResult", playObject.transform);
            var yutResult = resultObject.AddComponent<YutResult>();
            // Two stick faces, index 0 flat and index 1 round, each 80 by 400 like the four Yut
            // images.
            yutResult.sprites = new[] { Sprite("yut_flat", 80, 400), Sprite("yut_round", 80, 400) };
            yutResult.Yuts = new Image[4];
            // Sticks at x -240, -80, 80 and 240, 160 apart.
            for (int i = 0; i < 4; i++) yutResult.Yuts[i] = Image("Yut" + (i + 1), resultObject.transform, -240 + i * 160, 50, 80, 400);
            yutResult.resultText = Text("YutText", resultObject.transform, "", 0, -250);
            Button("OnNextPlay", resultObject.transform, () => gamePlay.OnNextPlay(), 0, -400);
            gamePlay.yutResult = yutResult;

            GameObject resultPanel = Panel("Result", canvas);
            var result = resultPanel.AddComponent<ResultManager>();
            result.resultTexts = new Text[5];
            // Same x positions as the five play slots, in one row at y 300.
            for (int i = 0; i < 5; i++) result.resultTexts[i] = Text("Result" + (i + 1), resultPanel.transform, "", -400 + i * 200, 300);
            result.descriptionText = Text("Description", resultPanel.transform, "", 0, 0);
            Button("OnResetButton", resultPanel.transform, () => manager.OnResetButton(), 0, -300);

            GameObject manual = Manual(canvas);
            Button("CloseManual", manual.transform, () => manual.SetActive(false), 0, -450);

            // The button lambdas above read this variable when clicked, so it only has to be set
            // before any click.
            manager = new GameObject("GameManaager").AddComponent<GameManaager>();
            manager.introPanel = intro;
            manager.playPanel = gamePlay;
            manager.resultPanel = result;
            manager.manualPanel = manual;
        }
    }
}
