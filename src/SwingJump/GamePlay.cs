/*
 * Tracks the stage number and the last shoe distance for one SwingJump round. Each stage start
 * tells the character to begin playing, and the end of a shoe flight moves to the next stage.
 */
using UnityEngine;

namespace SwingJump
{
    public class GamePlay : MonoBehaviour
    {
        [SerializeField] private Character character;
        private int step = 1;
        private int distance;

        void Start() {

        }

        /// <summary>
        /// Clears the distance and restarts from stage 1, so a new round does not carry over values
        /// from a previous one.
        /// </summary>
        public void GameStart() {
            distance = 0;
            SetStep(1);
        }

        // Update is called once per frame
        void Update() {
        
        }

        private void SetStep(int step) {
            this.step = step;
            character.PlayStart();
        }

        public int GetStep() {
            return step;
        }

        public int GetDistance() {
            return distance;
        }

        // 마지막으로 날린 신발의 거리
        public void SetDistance(int distance) {
            this.distance = distance;
        }

        /// <summary>
        /// Advances the stage by one, for example from 2 to 3, and restarts the character.
        /// </summary>
        public void OnShoesFlyEnd() {
            SetStep(step + 1);
        }
    }

}
