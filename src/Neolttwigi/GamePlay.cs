/*
 * Drives one timed round of seesaw jumping between the player and an NPC. StartGame wires
 * PlayerController callbacks into a loop: the NPC jumps, its landing opens a short input window, a
 * release inside that window launches the player with the charged power, and the player's landing
 * makes the NPC jump again with random power. A release outside the window scores a failure and
 * pauses in JumpFail until the next release restarts the loop. The GameTimer coroutine runs for
 * the whole round, resets the score when it starts, and hands over to GameManager's Result state
 * when time runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Neolttwigi
{
    public class GamePlay : MonoBehaviour
    {
        public enum PlayState { Playing, JumpFail, GameOver}
        private PlayState gameState;
        public enum PlayerAnimation { Idle, Fail, Jump}
        public PlayerController player;
        public PlayerController npcPlayer;
        private float jumpPower;
        public Slider jumpPowerSlider;
        public enum NeolAnimation { Idle, LeftDown, RightDown}
        public Animator neolttwigiAnimator;
        public GameObject gameOverPanel;
        private float inputPlayerJumpTimer;
        public GameObject inputTimerSign;
        public static GamePlay instance;
        public int score;
        public int consecutiveSuccesses;
        public int jumpSuccessCount;
        /// <summary>
        /// This value is only the initial one; GameTimer replaces it with the configured
        /// play_duration.
        /// </summary>
        private float totalGameTime = 120f;
        private float remainingTime;
        public TextMeshProUGUI gameTimerText;
        public TextMeshProUGUI scoreText;
        public TextMeshProUGUI addedScoreText;

        void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }
        internal void StartGame()
        {
            // When StartGame runs after a failed jump it keeps the running timer and the score.
            // From any other state it restarts the timer coroutine, which also clears the score.
            if(gameState != PlayState.JumpFail)
            {
                // StopAllCoroutines prevents two timers from counting down at once when a round
                // restarts.
                StopAllCoroutines();
                StartCoroutine(GameTimer());
            }
            gameState = PlayState.Playing;
            player.OnLandingAction = PlayerLandingSuccess;
            npcPlayer.OnLandingAction = NPCLandingSuccess;
            player.OnJumpAction = PlayerJumping;
            npcPlayer.OnJumpAction = NPCTryJumping;
            // A power of 100 is the top of PlayerController's 0–100 scale, so the NPC's opening
            // jump uses maxJumpPower.
            npcPlayer.Jump(100);
            SetTriggerAnimator(player, PlayerAnimation.Idle);
        }
        void PlayerJumping()
        {
            neolttwigiAnimator.SetTrigger(NeolAnimation.LeftDown.ToString());
            SetTriggerAnimator(player, PlayerAnimation.Jump);
        }
        void NPCTryJumping()
        {
            neolttwigiAnimator.SetTrigger(NeolAnimation.RightDown.ToString());
            SetTriggerAnimator(npcPlayer, PlayerAnimation.Jump);
            // Hides the score popup from the player's previous release each time the NPC takes
            // off.
            addedScoreText.gameObject.SetActive(false);
        }
        void PlayerLandingSuccess()
        {
            SetTriggerAnimator(player, PlayerAnimation.Idle);
            // The random power is on the same 0–100 scale that PlayerController.Jump maps between
            // its minimum and maximum jump speed.
            float randomJumpPower = UnityEngine.Random.Range(20.0f, 100.0f); 
            npcPlayer.Jump(randomJumpPower);
        }
        void NPCLandingSuccess()
        {
            SetTriggerAnimator(npcPlayer, PlayerAnimation.Idle);
            // The input window starts when the NPC lands. For example, with jumpInput_duration 0.5
            // the player has half a second to release; a value of 0 or less falls back to 0.4 s.
            inputPlayerJumpTimer = GameManager.instance.jumpInput_duration;
            if (inputPlayerJumpTimer <= 0)
            {
                inputPlayerJumpTimer = 0.4f;
            }
        }
        public void GameOver()
        {
            gameState = PlayState.GameOver;
        }
        /// <summary>
        /// Resets all score counters when it starts. It then counts down once per frame from
        /// play_duration, or from 120 s if play_duration is not positive.
        /// </summary>
        IEnumerator GameTimer()
        {
            score = 0;
            consecutiveSuccesses = 0;
            jumpSuccessCount = 0;
            scoreText.text = "000";
            addedScoreText.text = "";
            gameTimerText.text = "00:00.00";
            totalGameTime = GameManager.instance.play_duration;
            if (totalGameTime <= 0)
            {
                totalGameTime = 120.0f;
            }
            remainingTime = totalGameTime;

            while (remainingTime > 0)
            {
                remainingTime -= Time.deltaTime;
                // The remaining time is truncated to whole seconds before it is split. For
                // example, 75.8 s becomes 75, which shows as 01 :15.
                int minutes = (int)remainingTime / 60;
                int seconds = (int)remainingTime % 60;
                gameTimerText.text = string.Format("남은 시간 {0:00} : {1:00}", minutes, seconds);

                yield return null;
            }
            gameState = PlayState.GameOver;
            Debug.Log("게임 종료");
            // Switching to Result deactivates this object, so no more Update calls or input are
            // processed for the round.
            GameManager.instance.OnClickGameOver();
        }
        void Update()
        {
            // Once the round is over, all input and the window countdown stop.
            if (gameState == PlayState.GameOver)
                return;
            //ΩΩ∑Œøˆ ≈∏¿Ã∏”
            if (inputPlayerJumpTimer >= 0)
            {
                inputPlayerJumpTimer -= Time.deltaTime;
            }

            if (gameState == PlayState.Playing)
            {
                // Holding charges the power every frame. The release check below runs on the frame
                // after the last held frame, because GetKey is already false on the release frame.
                if (Input.GetKey(KeyCode.Space) || Input.GetMouseButton(0))
                {
                    SpaceKeyDown();
                }
                // Releases while the player is still airborne are ignored. A release while the NPC
                // is in the air, before it lands, counts as a miss.
                if ((Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0)) && !player.isJumping)
                {
                    if (inputPlayerJumpTimer >= 0)
                    {
                        JumpSuccessAnimation();
                    }
                    else
                    {
                        JumpFailAnimation();
                    }
                    // The charge is cleared after every counted release, whether it succeeded or
                    // failed.
                    jumpPowerSlider.value = 0;
                    jumpPower = 0;
                }
            }
            else if(gameState == PlayState.JumpFail)
            {
                // In JumpFail, any release resumes play through StartGame without resetting the
                // timer.
                if (Input.GetKeyUp(KeyCode.Space) || Input.GetMouseButtonUp(0))
                {
                    StartGame();
                }
            }
        }
        public void UpdateScoreOnSuccess()
        {
            int addedScore = 50;
            score += addedScore;
            consecutiveSuccesses++;
            jumpSuccessCount++;
            // Every fifth success in a row adds 150 on top of the usual 50, so the popup shows
            // +200, and the streak counter restarts.
            if(consecutiveSuccesses >= 5)
            {
                addedScore += 150; // “©∆º±Ó¡ˆ ¿˚øÎ
                score += 150;
                consecutiveSuccesses = 0; 
            }
            UpdateScoreText(addedScore);
        }
        public void UpdateScoreOnFail()
        {
            int addedScore = -50;
            score += addedScore;
            // The score never drops below zero. For example, 30 − 50 gives 0, but the popup still
            // shows -50.
            if(score < 0)
            {
                score = 0;
            }
            consecutiveSuccesses = 0;
            UpdateScoreText(addedScore);
        }
        void UpdateScoreText(int addedScore)
        {
            Debug.Log($"현재 점수: {score}");
            // The score is zero-padded to three digits: 50 shows as "050", while 1250 shows in
            // full.
            scoreText.text = string.Format("{0:000}", score);
            if (addedScore < 0)
            {
                addedScoreText.text = string.Format("{0}{1}", "-", Mathf.Abs(addedScore));
            }
            else
            {
                addedScoreText.text = string.Format("{0}{1}", "+", Mathf.Abs(addedScore));
            }
            addedScoreText.gameObject.SetActive(true);
        }
        private void JumpFailAnimation()
        {
            //ΩΩ∑Œøˆ ≈∏¿Ã∏”∞° ¡ˆ¿ª∂ß ¿τªÛ¿¸µø
            Debug.Log("플레이어 점프 실패");
            player.GetComponent<Animator>().SetTrigger(PlayerAnimation.Fail.ToString());
            gameState = PlayState.JumpFail;
            UpdateScoreOnFail();
        }
        private void JumpSuccessAnimation()
        {
            Debug.Log("플레이어 점프 공");
            player.Jump(jumpPowerSlider.value);
            // Setting the timer to -1 closes the window at once, so another release before the
            // NPC's next landing counts as a miss.
            inputPlayerJumpTimer = -1;
            UpdateScoreOnSuccess();
        }
        public void SpaceKeyDown()
        {
            // The charge rises by 150 per second and is capped at 100, so a full charge takes
            // about 0.67 s; a 0.4 s hold gives 60.
            jumpPower += Time.deltaTime * 100f * 1.5f; // º€¿« πŸ¿« ¡Ú∑¬¿ª ¡ı∞° Ω√≈¥ (MathfTime.deltaTime ªÁøÎ)
            jumpPower = Mathf.Clamp(jumpPower, 0f, 100f);
            jumpPowerSlider.value = jumpPower;

        }
        void SetTriggerAnimator(PlayerController player, PlayerAnimation triggerName)
        {
            // The trigger name is the enum member's name, so the Animator needs triggers named
            // Idle, Fail and Jump.
            var animator = player.GetComponent<Animator>();
            animator.SetTrigger(triggerName.ToString());
        }
    }
}
