/*
 * Drives the SwingJump screen flow between intro, play and result panels. Awake stores this object
 * in a static instance so other scripts can reach it, and Start hides the manual and opens the
 * intro. Each state change hides all three panels, then shows one of them. Entering play starts a
 * round, and entering result fills the result panel from the play panel's step and distance.
 */
using UnityEngine;

namespace SwingJump
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        public GameObject introPanel;
        public GamePlay playPanel;
        public Result resultPanel;
        public GameObject manualPanel;

        public enum GameState {
            Intro,
            Play,
            Result,
        }

        private GameState state;

        void Awake() {
            instance = this;
        }

        void Start() {
            manualPanel.gameObject.SetActive(false);
            setState(GameState.Intro);
        }

        /// <summary>
        /// Hiding every panel before the switch leaves only the chosen one visible. The result case
        /// reads playPanel, so it shows the step and distance left by the last round.
        /// </summary>
        public void setState(GameState _state) {
            state = _state;

            introPanel.SetActive(false);
            playPanel.gameObject.SetActive(false);
            resultPanel.gameObject.SetActive(false);
            switch (_state) {
                case GameState.Intro:
                    introPanel.SetActive(true);
                    break;
                case GameState.Play:
                    playPanel.gameObject.SetActive(true);
                    playPanel.GameStart();
                    break;
                case GameState.Result:
                    resultPanel.gameObject.SetActive(true);
                    resultPanel.SetResult(playPanel.GetStep(), playPanel.GetDistance());
                    break;
            }

        }

        /// <summary>
        /// The manual panel is outside setState, so later state changes leave it as it is.
        /// </summary>
        public void OnManualButton() {
            manualPanel.gameObject.SetActive(true);
        }

        public void OnStartButton() {
            setState(GameState.Play);
        }

        public void OnResetButton() {
            setState(GameState.Intro);
        }

        public void OnResultButton() {
            setState(GameState.Result);
        }

    }
}
