/*
 * Top-level state machine for the spot-the-difference game. It shows the intro, play or result
 * panel, and starts a round or shows the result as it switches. At Awake it reads the stage time
 * limit from a text resource. GamePlay and GameOver reach it through the static instance.
 */
using UnityEngine;

namespace SpotTheDifference
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        public enum GameState
        {
            Intro,
            Play,
            Result
        }
        public GameObject introPanel;
        public GameObject manualPanel;
        public GameState currentState;
        public GamePlay gamePlay;
        public GameOver gameOver;

        public int stage_duration; // 스테이지 제한시간

        private void Awake()
        {
            // Only the first instance registers; a later one keeps running but cannot be reached
            // through instance.
            if (instance == null)
            {
                instance = this;
            }
            // Settings load in Awake, so stage_duration is set before any state change can start a
            // round.
            LoadSetting();
        }

        private void Start()
        {
            SetState(GameState.Intro);
        }

        public void SetState(GameState newState)
        {
            // All panels, the manual included, are hidden before the new one is shown.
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
                    gamePlay.gameObject.SetActive(true);
                    gamePlay.StartGame();
                    break;
                case GameState.Result:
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

        private void LoadSetting()
        {
            // Resources/SpotTheDifference/setting에서 설정 불러오기
            TextAsset textAsset = Resources.Load<TextAsset>("SpotTheDifference/setting");
            Debug.Log("textAsset : " + (textAsset != null ? textAsset.text : "null"));
            if (textAsset != null)
            {
                string[] lines = textAsset.text.Split('\n');
                foreach (string line in lines)
                {
                    // Any line containing # is skipped as a comment, and empty lines are skipped
                    // too.
                    if (line.Contains("#") || string.IsNullOrEmpty(line))
                    {
                        continue;
                    }
                    // A line such as "Stage_Duration = 90" splits into two parts, which are
                    // trimmed and lowercased to give stage_duration and 90.
                    string[] pos = line.Split('|', '=');
                    for (int i = 0; i < pos.Length; i++)
                    {
                        pos[i] = pos[i].Trim().ToLower();
                        Debug.Log(pos[i]);
                        // 스테이지 시간
                        if (pos[0].Equals("stage_duration"))
                        {
                            // This runs once per token; int.Parse accepts surrounding whitespace,
                            // so it gives the same value before and after pos[1] is trimmed.
                            stage_duration = int.Parse(pos[1]);
                        }
                    }
                }
            }
        }
    }

  
}
