using System.Collections.Generic;
using SongpyeonMaking;
using UnityEngine;
using UnityEngine.UI;
using static Play.Kit;

namespace Play.Scenes
{
    /// <summary>The songpyeon-making scene: intro, manual, the four steps under GamePlay and the result.</summary>
    public static class SongpyeonMaking
    {
        static readonly string[] Fillings = { "강낭콩", "고추장", "설탕", "치즈", "간장", "멸치", "대파", "볶은 깨" };
        static readonly string[] Mains = { "멥쌀가루", "찹쌀가루", "밀가루" }, Subs = { "물", "우유", "식초" };

        /// <summary>A choice button: Button, RawImage, label, hidden "Selected" and (step 2) "mainImage".</summary>
        static void Choice(string name, Transform parent, int i, string label = "")
        {
            GameObject b = Obj(name + (i + 1), parent, -700 + i * 200, 0, 160, 160);
            b.AddComponent<RawImage>();
            b.AddComponent<Button>();
            Tmp(name + (i + 1) + "Name", b.transform, label, 0, -100);
            Image("Selected", b.transform).gameObject.SetActive(false);
            if (label != "") Obj("mainImage", b.transform).AddComponent<RawImage>().texture = Texture(label);
        }

        public static void Build()
        {
            GameManager manager = null;
            Transform canvas = Canvas().transform;

            Transform intro = Panel("Intro", canvas).transform;
            Text("Title", intro, "송편 만들기");
            Button("OnStartButton", intro, () => manager.OnStartButton(), 0, -200);
            Button("ShowManual", intro, () => manager.ShowManual(), 0, -300);

            Transform manual = Image("Manual", canvas, 0, 0, 1200, 800).transform;
            Button("HideManual", manual, () => manager.HideManual(), 500, 350);

            var gamePlay = Panel("GamePlay", canvas).AddComponent<GamePlay>();
            gamePlay.gameIndicator = Obj("Indicator", gamePlay.transform, 0, 480);
            for (int i = 0; i < 4; i++)
                Image("Active", Tmp("Indicator" + (i + 1), gamePlay.gameIndicator.transform, (i + 1) + "단계", -300 + i * 200).transform);
            gamePlay.alertBox = Image("AlertBox", gamePlay.transform).gameObject;
            Tmp("AlertText", gamePlay.alertBox.transform);
            gamePlay.gameViews = new List<GameObject>();
            T View<T>() where T : Component
            {
                GameObject view = Panel(typeof(T).Name, gamePlay.transform);
                view.SetActive(false);
                gamePlay.gameViews.Add(view);
                return view.AddComponent<T>();
            }

            var step1 = View<GameStep_1>();
            step1.ingredientButtonParent = Obj("Ingredients", step1.transform, 0, 100).transform;
            step1.selectedIngredientParent = Obj("SelectedIngredients", step1.transform, 0, -250).transform;
            for (int i = 0; i < Fillings.Length; i++)
            {
                Choice("Ingredient", step1.ingredientButtonParent, i);
                string f = Fillings[i];
                step1.ingredientResourceList.Add(new GameStep_1.IngredientResource { name = f, image = Texture(f), selectedImage = Texture(f + "_selected") });
                if (i < 3) Obj("Slot" + (i + 1), step1.selectedIngredientParent, -200 + i * 200).AddComponent<RawImage>();
            }
            Button("OnClickClearSelectedIngredient", step1.transform, step1.OnClickClearSelectedIngredient, -300, -420);
            Button("OnClickNextStep", step1.transform, step1.OnClickNextStep, 300, -420);

            var step2 = View<GameStep_2>();
            step2.mainIngredientButtonParent = Obj("MainIngredients", step2.transform, 0, 100).transform;
            step2.subIngredientButtonParent = Obj("SubIngredients", step2.transform, 800, 100).transform;
            step2.selectedIngredientParent = Obj("SelectedDough", step2.transform, 0, -250).transform;
            for (int i = 0; i < 3; i++)
            {
                Choice("Main", step2.mainIngredientButtonParent, i, Mains[i]);
                Choice("Sub", step2.subIngredientButtonParent, i, Subs[i]);
            }
            Obj("main", step2.selectedIngredientParent, -100).AddComponent<RawImage>();
            Obj("sub", step2.selectedIngredientParent, 100).AddComponent<RawImage>();
            Button("OnClickClearSelectedIngredient", step2.transform, step2.OnClickClearSelectedIngredient, -300, -420);
            Button("OnClickNextStep", step2.transform, step2.OnClickNextStep, 300, -420);

            var step3 = View<GameStep_3>();
            step3.songpyeonShapeButtonParent = Obj("Shapes", step3.transform, 0, 200).transform;
            step3.songpyeonPot = Obj("Pot", step3.transform, 0, -150).transform;
            Button("OnClickNextStep", step3.transform, step3.OnClickNextStep, 300, -420);
            var step4 = View<GameStep_4>();
            step4.cookingProgressSlider = Obj("CookingProgress", step4.transform, 0, 300, 800, 40).AddComponent<Slider>();
            step4.fireAnimator = Image("Fire", step4.transform, 0, -200).gameObject.AddComponent<Animator>();
            step4.songpyeonPotAnimator = Image("SteamPot", step4.transform).gameObject.AddComponent<Animator>();
            step4.songpyeonPot = step4.songpyeonPotAnimator.transform;
            Button("OnClickStopCooking", step4.transform, step4.OnClickStopCooking, 300, -420);
            for (int i = 0; i < 3; i++)
            {
                Button shape = Button("Shape" + (i + 1), step3.songpyeonShapeButtonParent, null, -200 + i * 200);
                shape.gameObject.AddComponent<Animator>();
                Image("SelectedSign", shape.transform, 0, 60, 40, 40);
                Image("PotShape" + i, step3.songpyeonPot).gameObject.SetActive(false);
                Image("SteamShape" + i, step4.songpyeonPot).gameObject.SetActive(false);
            }

            var gameOver = Panel("GameOver", canvas).AddComponent<GameOver>();
            gameOver.finalSpriteList = new List<Sprite>();
            for (int i = 0; i < 3; i++) gameOver.finalSpriteList.Add(Sprite("final_shape" + i, 300 + i * 20, 200));
            gameOver.finalImage = Image("FinalImage", gameOver.transform, 0, 150);
            Tmp("Text_FinalScore", gameOver.transform, "", 0, 400);
            Tmp("Text_FinalMessage", Obj("Message", gameOver.transform, 0, -100).transform);
            Button("OnReStartButton", gameOver.transform, () => manager.OnReStartButton(), 0, -400);

            manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.audioSource = manager.gameObject.AddComponent<AudioSource>();
            manager.audioClips = new List<AudioClip> { new AudioClip("button") };
            manager.introPanel = intro.gameObject;
            manager.manualPanel = manual.gameObject;
            manager.gamePlay = gamePlay;
            manager.gameOver = gameOver;
        }
    }
}
