/*
 * Runs the red-bean porridge game's top level: a singleton that shows one of the intro panel, the
 * GamePlay object and the result panel, and plays sounds by enum index. Start opens the intro, and
 * the start button goes to Play, which also begins the GamePlay step flow. Restart returns to the
 * intro rather than to play.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RedBeanGame
{
    /// <summary>
    /// Controls the red-bean porridge game: switches between intro, play and result panels and plays
    /// sounds.
    /// </summary>
    public class RedBeanGameManager : MonoBehaviour
    {
        public static RedBeanGameManager instance;

        public GameObject introPanel;

        public enum GameState { Intro, Play, Result }
        public GameState currentState;
        public GamePlay gamePlay;
        // 결과 화면 (스크립트 없는 패널)
        public GameObject gameOver;

        // 팥죽 젓기 목표 횟수, 0이면 GameStep_4 가 30번으로 정함
        public int cook_shake_count;

        public enum SoundType
        {
            Button
        }
        public List<AudioClip> audioClips;
        public AudioSource audioSource;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        void Start()
        {
            SetState(GameState.Intro);
        }

        public void SetState(GameState newState)
        {
            // Everything is hidden first, so whatever was active before, only the panel for the
            // new state is left on.
            introPanel.SetActive(false);
            gamePlay.gameObject.SetActive(false);
            gameOver.SetActive(false);

            currentState = newState;

            switch (currentState)
            {
                case GameState.Intro:
                    introPanel.SetActive(true);
                    break;
                case GameState.Play:
                    // Activated before StartGame, so a GamePlay that was inactive runs its Awake,
                    // setting GamePlay.instance if unset, before the first step is shown.
                    gamePlay.gameObject.SetActive(true);
                    gamePlay.StartGame();
                    break;
                case GameState.Result:
                    gameOver.SetActive(true);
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

        public void PlaySound(SoundType soundType)
        {
            // The enum value is the index: Button is 0 and plays audioClips[0]; a list shorter
            // than the enum throws.
            audioSource.PlayOneShot(audioClips[(int)soundType]);
        }
    }
}
