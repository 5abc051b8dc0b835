/*
 * Runs the top-level screen flow of the seesaw-jump game. Awake registers the first instance as
 * the static singleton and reads tuning values from a text resource, Start opens the intro, and
 * SetState switches among the intro, play and result views. The button handlers either call
 * SetState or show and hide the manual panel. GamePlay and PlayerController read
 * jumpInput_duration, play_duration and maxjumppower through instance.
 */
using System;
using UnityEngine;

namespace Neolttwigi
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        public enum GameState { Intro, Play, Result };
        public GameObject introPanel;
        public GameObject manualPanel;
        public GameState currentState;
        public GamePlay gamePlay;
        public GameOver gameOver;

        public float jumpInput_duration;
        public float play_duration;
        public int maxjumppower;
        void Awake()
        {
            // A second GameManager leaves instance pointing at the first one, but it still loads
            // its own settings.
            if (instance == null) { instance = this; }
            // Settings load in Awake, so the values are in place before Start opens the intro and
            // before any jump or timer reads them.
            LoadSetting();
        }
        void Start()
        {
            SetState(GameState.Intro);
        }
        public void SetState(GameState newState)
        {
            // Every view is hidden first. After the switch, only the view for the new state is
            // shown, and the manual panel always ends up closed.
            introPanel.SetActive(false);
            manualPanel.SetActive(false);
            gamePlay.gameObject.SetActive(false);
            gameOver.gameObject.SetActive(false);
            currentState = newState;
            switch (currentState)
            {
                case GameState.Intro:
                    introPanel.SetActive(true);
                    break;
                case GameState.Play:
                    // The play view is activated before StartGame runs because Unity cannot start
                    // a coroutine on an inactive object, and StartGame starts the game timer
                    // coroutine.
                    gamePlay.gameObject.SetActive(true);
                    gamePlay.StartGame();
                    break;
                case GameState.Result:
                    // The result view is activated before ShowResult so that it shows the score
                    // GamePlay has just finished with.
                    gameOver.gameObject.SetActive(true);
                    gameOver.ShowResult();
                    break;
            }
        }

        public void OnClickGameOver()
        {
            SetState(GameState.Result);
        }
        public void OnStartButton()
        {
            SetState(GameState.Play);
        }
        public void OnReStartButton()
        {
            SetState(GameState.Intro);
        }
        public void ShowManual()
        {
            manualPanel.SetActive(true);
        }
        public void HideManual()
        {
            manualPanel.SetActive(false);
        }
        void LoadSetting()
        {
            TextAsset textAsset = Resources.Load<TextAsset>("Neolttwigi/setting"); // РЮФкЕљЕШ НЩЧС
            Debug.Log("textAsset : " + (textAsset != null ? textAsset.text : "null"));
            if (textAsset != null)
            {
                // Each line holds one key and its value, separated by '=' or '|'. Any line that
                // contains '#' anywhere is skipped, as is an empty line. Keys that are not
                // recognised are ignored, and a missing resource leaves the inspector values
                // unchanged.
                var lines = textAsset.text.Split('\n');
                foreach (string line in lines)
                {
                    if(!line.Contains("#") && !string.IsNullOrEmpty(line))
                    {
                        string[] arr = line.Split(new[] { '|', '=' });
                        for (int i = 0; i < arr.Length; i++)
                        {
                            // Trimming and lowercasing let a line such as "Play_Duration = 60"
                            // split into "play_duration" and "60", so play_duration becomes 60.
                            arr[i] = arr[i].Trim().ToLower();
                            if (arr[0].Equals("jumpinput_duration"))
                            {
                                jumpInput_duration = float.Parse(arr[1]);
                            }
                            if (arr[0].Equals("play_duration"))
                            {
                                play_duration = float.Parse(arr[1]);
                            }
                            if (arr[0].Equals("maxjumppower"))
                            {
                                maxjumppower = int.Parse(arr[1]);
                            }
                        }
                    }
                }
            }
        }
    }
}
