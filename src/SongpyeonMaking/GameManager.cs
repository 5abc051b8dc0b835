using UnityEngine;
using System.Collections.Generic;
using SongpyeonMaking;

namespace SongpyeonMaking
{
    /// <summary>
    /// Controls the songpyeon-making game: switches between intro, play and result panels and plays
    /// sounds.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        // Static instance - singleton object
        public static GameManager instance;

        public GameObject introPanel;
        public GameObject manualPanel;

        // Game states
        public enum GameState { Intro, Play, Result }
        public GameState currentState;
        public GamePlay gamePlay;

        public GameOver gameOver;
        // 사운드 enum 정의
        public enum SoundType
        {
            Button
        }
        public List<AudioClip> audioClips;
        public AudioSource audioSource;

        // Awake is called when the script instance is being loaded
        private void Awake()
        {
            // Singleton implementation
            if (instance == null)
            {
                // Only the first instance is kept; any later copy is left alive but is never used
                // through instance.
                instance = this;
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            // Initialize game to start screen
            SetState(GameState.Intro);
        }

        // Method to set the current game state
        public void SetState(GameState newState)
        {
            // Hide all UI panels
            introPanel.SetActive(false);
            // The manual is hidden on every change of state, so it never stays open over a new
            // screen.
            manualPanel.SetActive(false);
            gamePlay.gameObject.SetActive(false);
            gameOver.gameObject.SetActive(false);

            // Set the new state
            currentState = newState;

            switch (currentState) { 
                case GameState.Intro:
                    introPanel.SetActive(true);
                    break;
                case GameState.Play:
                    gamePlay.gameObject.SetActive(true);
                    // StartGame runs after the panel is activated, so the step objects beneath it
                    // are active while it runs.
                    gamePlay.StartGame();
                    break;
                case GameState.Result:
                    gameOver.gameObject.SetActive(true);
                    gameOver.ShowScoreBoard();
                    break;
            }
        }

        /////////버튼 클릭시
        public void OnClickGameOver() {
            //게임오버 화면으로 전환
            SetState(GameState.Result);
        }
        public void OnStartButton()
        {
            SetState(GameState.Play);
        }
        public void OnReStartButton() {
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

        // 재생 메서드
        public void PlaySound(SoundType soundType)
        {
            // The enum value is used as a list index, so the order of audioClips must follow
            // SoundType.
            audioSource.PlayOneShot(audioClips[(int)soundType]);
        }
    }
}
