/*
 * Switches a kick game between its intro, play and result panels, and exposes a static instance so
 * that GamePlay can end a round. setState hides all three panels and then shows the one for the
 * new state. Entering Play restarts the round. Entering Result copies the score, max combo and
 * kick count from the play panel into the result panel.
 */
using UnityEngine;
using UnityEngine.UI;
namespace JegiKick
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;
        public GameObject introPanel;
        public GamePlay playPanel;
        public Result resultPanel;
        public GameObject manualPanel;

        private GameState state;
        public enum GameState
        {
            Intro, Play, Result
        }
        void Awake()
        {
            // The last Awake to run sets this field; GamePlay.LoseLife reaches this manager
            // through it.
            instance = this;
        }

        void Start()
        {
            manualPanel.gameObject.SetActive(false);
            setState(GameState.Intro);
        }

        public void setState(GameState _state)
        {
            state = _state;

            // Hiding every panel first leaves exactly one visible after any transition.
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
                    resultPanel.SetResult(playPanel.GetScore(),playPanel.GetMaxCombo(),playPanel.GetKickCount());
                    break;
            }
        }

        public void OnManualButton() {
            manualPanel.gameObject.SetActive(true);
        }
        public void OnStartButton()
        {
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
