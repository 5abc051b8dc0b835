/*
 * Runs one round of the kick game. Space plays the character's kick, and while the kick window is
 * open, a character within 50 units of the jegi counts as a hit that scores and launches the jegi
 * again. When the jegi drops below y = -500, a life is lost and both objects are reset. At zero
 * lives the manager moves to the result state, which reads the score, max combo and kick count
 * through the getters.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JegiKick
{
    public class GamePlay : MonoBehaviour
    {
        public Text scoreText;
        public GameObject[] hearts;
        public Character character;
        public Jegi jegi;
        
        int score = 0;
        int combo = 0;
        int maxCombo = 0;
        int kickCount = 0;
        /// <summary>
        /// Three lives, matching the heart objects indexed by the remaining life count.
        /// </summary>
        int life = 3;

        public void GameStart()
        {
            score = 0;
            combo = 0;
            kickCount = 0;
            maxCombo = 0;

            scoreText.text = "0";
            for(int i = 0; i < hearts.Length; i++)
            {
                hearts[i].SetActive(true);
            }
            life = 3;

            jegi.ResetPosition();
            character.OnReset();
        }

        public void AddScore()
        {

            combo++;
            maxCombo = Mathf.Max(maxCombo, combo);
            // Each hit in a streak is worth 10 more than the one before: combo 1 gives 10 and
            // combo 3 gives 30, so three straight hits total 60.
            int addScore = 10 + ((combo - 1) * 10);
            score += addScore;
            scoreText.text = score.ToString();
        }

        public void ResetCombo() { 
            combo = 0;
        }

        public void LoseLife()
        {
            life--;

            if (life >= 0) {
                hearts[life].SetActive(false);
                ResetCombo();
            }
            ResetCombo();

            if (life <= 0)
            {
                Debug.Log("Game Over");
                GameManager.instance.setState(GameManager.GameState.Result);
            }
        }

        public void OnJegiKickSuccess() { 
            AddScore();
            jegi.Kick();
            kickCount++;
        }



        void Update()
        {

            if ( Input.GetKeyDown(KeyCode.Space))
            {
                character.PlayKickAnimation();
            }

            if (character.IsKicking)
            {
                var jegiRectTransform = jegi.GetComponent<RectTransform>();
                var characterRectTransform = character.GetComponent<RectTransform>();
                float distance = Vector2.Distance(jegiRectTransform.anchoredPosition, characterRectTransform.anchoredPosition);
                if (distance <= 50f)
                {    
                    OnJegiKickSuccess();    
                    // Closing the kick window after a hit keeps the same kick from scoring again
                    // on later frames.
                    character.IsKicking = false;
                }
            }

            if(jegi.GetComponent<RectTransform>().anchoredPosition.y < -500f)
            {
                LoseLife();
                jegi.ResetPosition();
                character.OnReset();
            }


        }
        public int GetScore() => score;
        public int GetMaxCombo() => maxCombo;
        public int GetKickCount() => kickCount;

        public void OnRestartButton()
        {
            GameStart();
        }
    }
}
