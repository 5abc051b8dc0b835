using System.Collections.Generic;
using RedBeanGame;
using UnityEngine;
using UnityEngine.UI;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>The red-bean porridge scene: intro, the four steps under GamePlay and a plain result panel.</summary>
    public static class RedBean
    {
        public static void Build()
        {
            RedBeanGameManager manager = null;
            Transform canvas = Canvas().transform;

            Transform intro = Panel("Intro", canvas).transform;
            Text("Title", intro, "팥죽 만들기");
            Button("OnStartButton", intro, () => manager.OnStartButton(), 0, -200);

            var gamePlay = Panel("GamePlay", canvas).AddComponent<GamePlay>();
            gamePlay.alertBox = Image("AlertBox", gamePlay.transform, 0, 0, 600, 200).gameObject;
            Tmp("AlertText", gamePlay.alertBox.transform);
            gamePlay.gameViews = new List<GameObject>();
            Transform View(string name)
            {
                GameObject view = Panel(name, gamePlay.transform);
                view.SetActive(false);
                gamePlay.gameViews.Add(view);
                return view.transform;
            }
            Button("OnClickNextStep", View("Step_1"), gamePlay.OnClickNextStep, 300, -420);
            Button("OnClickNextStep", View("Step_2"), gamePlay.OnClickNextStep, 300, -420);

            var step3 = View("GameStep_3").gameObject.AddComponent<GameStep_3>();
            step3.selectedSaealsimParent = Obj("Saealsims", step3.transform, 0, 250).transform;
            step3.redBeanSoupBowl = Image("Bowl", step3.transform, 0, -150, 500, 300).transform;
            for (int i = 0; i < 3; i++)
            {
                GameObject shape = Obj("Saealsim" + (i + 1), step3.selectedSaealsimParent, -250 + i * 250, 0, 200, 200);
                shape.AddComponent<RawImage>().texture = Texture("saealsim" + (i + 1));
                shape.AddComponent<Button>();
                Image("Selected", Obj("Mask", shape.transform, 0, 0, 200, 200).transform, 0, 0, 200, 200);
                Obj("BowlSlot" + (i + 1), step3.redBeanSoupBowl, -120 + i * 120, 0, 80, 80).AddComponent<RawImage>();
            }
            Button("OnClickNextStep", step3.transform, step3.OnClickNextStep, 300, -420);

            var step4 = View("GameStep_4").gameObject.AddComponent<GameStep_4>();
            step4.shakeCountText = Tmp("Text_Guide", step4.transform, "", 0, 400);
            step4.cookingPotAnimator = Image("Pot", step4.transform, 0, -100, 500, 400).gameObject.AddComponent<Animator>();
            step4.shakeScoreBoard = Obj("ScoreBoard", step4.transform, 600, 300, 300, 200).transform;
            Tmp("Text_ShakeCount", step4.shakeScoreBoard, "", 0, 40).gameObject.AddComponent<Animator>();
            Tmp("Text_TargetCount", step4.shakeScoreBoard, "", 0, -40);
            Button("OnClickShake", step4.transform, step4.OnClickShake, 300, -420);

            Transform result = Panel("Result", canvas).transform;
            Text("ResultText", result, "맛있는 팥죽이 완성되었어요!");
            Button("OnReStartButton", result, () => manager.OnReStartButton(), 0, -300);

            manager = new GameObject("RedBeanGameManager").AddComponent<RedBeanGameManager>();
            manager.cook_shake_count = 10;
            manager.audioSource = manager.gameObject.AddComponent<AudioSource>();
            manager.audioClips = new List<AudioClip> { new AudioClip("button") };
            manager.introPanel = intro.gameObject;
            manager.gamePlay = gamePlay;
            manager.gameOver = result.gameObject;
        }
    }
}
