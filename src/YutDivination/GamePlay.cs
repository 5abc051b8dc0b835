/*
 * Runs a sequence of yut throws, one per result label. Each throw waits until OnPlayButton starts
 * the throw animation. Once the animation's normalized time reaches 1, it shows the YutResult and
 * copies its text into the current label. OnNextPlay advances to the next label and, after the
 * last one, asks the manager for the result state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace YutDivination
{
    public class GamePlay : MonoBehaviour
    {
        public Text[] resultTexts;
        public YutResult yutResult;
        public Animator animator;
        private int currentIndex = 0;

        private GameState state = GameState.Wait;

        public enum GameState
        {
            Wait,
            Play,
            Result
        }
        void Start()
        {
        }

        public void StartGame() {

            for (int i = 0; i < resultTexts.Length; i++) {
                resultTexts[i].text = "?";
                    
            }
            currentIndex = 0;
            SetState(GameState.Wait);
        }
        void SetState(GameState _state)
        {
            state = _state;

            switch (state) {
                case GameState.Wait:
                    // Rebind returns the animator to its default pose, and disabling it holds that
                    // pose until the next throw.
                    animator.Rebind();
                    animator.enabled = false;
                    yutResult.gameObject.SetActive(false);
                    break;
                case GameState.Play:
                    animator.enabled = true;
                    // Layer -1 plays the first state named PlayAni on any layer, starting from
                    // time 0.
                    animator.Play("PlayAni", -1, 0f);
                    break;
                case GameState.Result:
                    yutResult.Show();
                    resultTexts[currentIndex].text = yutResult.resultText.text;
                    break;
            }
        }

        public void OnPlayButton() {
            SetState(GameState.Play);
        }

        public void OnNextPlay()
        {
            yutResult.gameObject.SetActive(false);

            currentIndex++;
            if (currentIndex >= resultTexts.Length)
            {
                OnEndPlay();
                return;
            }
            else {
                SetState(GameState.Wait);
            }
        }

        private void OnEndPlay() {
            GameManaager.instance.setState(GameManaager.GameState.Result);
        }
        // Update is called once per frame
        void Update()
        {
            if (state == GameState.Play) { 
                // A normalized time below 1 means the clip's first pass has not finished; Result
                // is entered on the first frame it reaches 1.
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1) {
                    return;
                }
                SetState(GameState.Result);
            }

            // Return jumps straight to the result state with the labels as they stand, so unthrown
            // ones still read ?.
            if (Input.GetKeyDown(KeyCode.Return)) {
                GameManaager.instance.setState(GameManaager.GameState.Result);
            }
        }
    }
}
