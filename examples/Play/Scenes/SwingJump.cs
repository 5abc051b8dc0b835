/*
 * Builds the swing jumping scene: a UI camera, a canvas that renders through it, intro, play,
 * result and manual panels, and a GameManager made last and given the four panels. Inside play, a
 * World panel follows the character image, and a second image at the same place carries the nine
 * swing frames. The shoes template sits under an inactive Prefabs holder and is handed to the
 * character to copy.
 */
using System.Linq;
using SwingJump;
using UnityEngine;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>The swing jumping scene: intro, play, result and manual panels on one canvas, seen through a UI camera.</summary>
    public static class SwingJump
    {
        public static void Build()
        {
            // Null until the end; the button lambdas read it only when clicked.
            GameManager manager = null;
            // At half the screen size, the camera makes a screen point equal a world position, as on an overlay canvas.
            GameObject cameraObject = Obj("UICamera", null, 960, 540);
            var camera = cameraObject.AddComponent<Camera>();
            cameraObject.AddComponent<UICamera>();
            Canvas canvas = Canvas();
            canvas.worldCamera = camera;
            var prefabs = Obj("Prefabs");
            prefabs.SetActive(false);

            GameObject intro = Panel("Intro", canvas.transform);
            Text("Title", intro.transform, "그네뛰기");
            Button("OnStartButton", intro.transform, () => manager.OnStartButton(), 0, -200);
            Button("OnManualButton", intro.transform, () => manager.OnManualButton(), 0, -300);

            GameObject play = Panel("GamePlay", canvas.transform);
            var gamePlay = play.AddComponent<GamePlay>();
            GameObject world = Panel("World", play.transform);
            GameObject swing = Image("Character", world.transform, -400, -100, 200, 300).gameObject;
            var character = swing.AddComponent<Character>();
            character.spawnPoint = Obj("SpawnPoint", swing.transform, 0, 100, 10, 10).transform;
            GameObject shoes = Image("Shoes", prefabs.transform, 0, 0, 60, 40).gameObject;
            shoes.AddComponent<Shoes>();
            character.jumpObjectPrefab = shoes;
            // The character field is named by a string here, so renaming it in GamePlay is not
            // caught when compiling.
            Set(gamePlay, "character", character);
            world.AddComponent<CanvasFollower>().target = (RectTransform)swing.transform;
            var sprites = Image("Character_spr", world.transform, -400, -100, 200, 300).gameObject.AddComponent<Character_spr>();
            // Nine sprites, swing0 to swing8, all 200 by 300 like the image that shows them.
            Set(sprites, "sprites", Enumerable.Range(0, 9).Select(i => Sprite("swing" + i, 200, 300)).ToArray());
            Button("OnResultButton", play.transform, () => manager.OnResultButton(), 850, 480);

            GameObject resultObject = Panel("Result", canvas.transform);
            var result = resultObject.AddComponent<Result>();
            result.stepText = Text("StageText", resultObject.transform, "", 0, 200);
            result.distanceText = Text("DistanceText", resultObject.transform, "", 0, 100);
            Button("OnResetButton", resultObject.transform, () => manager.OnResetButton(), 0, -200);

            GameObject manual = Manual(canvas.transform);
            // The close button hides the manual panel itself rather than going through the
            // manager.
            Button("CloseManual", manual.transform, () => manual.SetActive(false), 0, -450);

            manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.introPanel = intro;
            manager.playPanel = gamePlay;
            manager.resultPanel = result;
            manager.manualPanel = manual;
        }
    }
}
