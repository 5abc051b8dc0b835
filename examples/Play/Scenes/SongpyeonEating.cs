using UnityEngine;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>The songpyeon eating scene: cakes fall on one canvas, which also holds a joystick.</summary>
    public static class SongpyeonEating
    {
        public static void Build()
        {
            Canvas canvas = Canvas();
            canvas.gameObject.AddComponent<UltimateJoystickScreenSizeUpdater>();
            var prefabs = Obj("Prefabs");
            prefabs.SetActive(false);

            GameObject play = Panel("EatingPlay", canvas.transform);
            var eating = play.AddComponent<EatingPlay>();
            eating.spawnInterval = 1f;
            eating.fallSpeed = 300f;
            eating.timeText = Text("TimeText", play.transform, "01:00", 0, 480);
            eating.scoreText = Text("ScoreText", play.transform, "", 700, 480);
            eating.countdownText = Text("CountdownText", play.transform, "", 0, 100);
            GameObject character = Image("Character", play.transform, 0, -400, 200, 200).gameObject;
            eating.characterAnimator = character.AddComponent<Animator>();
            character.AddComponent<BoxCollider2D>();
            character.AddComponent<Rigidbody2D>();
            GameObject cake = Image("Songpyeon", prefabs.transform, 0, 0, 80, 80).gameObject;
            cake.AddComponent<BoxCollider2D>();
            cake.AddComponent<Songpyeon>();
            eating.songpyeonUIPrefab = cake;
            eating.canvasTransform = (RectTransform)canvas.transform;

            Image("Joystick", canvas.transform, -672, -270, 216, 216).gameObject.AddComponent<UltimateJoystick>();

            new GameObject("GameManager").AddComponent<SongpyeonEatingManaager>();
        }
    }
}
