/*
 * Runs the stirring step. Initialize reads the target stir count from the game manager. Each shake
 * click raises the count, plays the pot animation and refreshes the scoreboard, and reaching the
 * target ends the game after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using RedBean;
using TMPro;
using UnityEngine;

namespace RedBeanGame
{
    public class GameStep_4 : MonoBehaviour
    {
        private int shakeCount = 0; // 팥죽 흔들기 횟수
        private int maxShakeCount; // 팥죽 흔들기 최대 횟수
        public TextMeshProUGUI shakeCountText; // 팥죽 흔들기 텍스트
        public Animator cookingPotAnimator; // 팥죽 흔들기 애니메이션
        public Transform shakeScoreBoard;

        public void OnClickNextStep()
        {
            // This is called after every shake, so it returns quietly until the count reaches the
            // target; the shake that reaches it starts the delayed game over.
            if (shakeCount < maxShakeCount)
            {
                Debug.Log("팥죽 흔들기 횟수가 부족합니다.");
                return;
            }
            StartCoroutine(DelayedGameOver());
        }

        private IEnumerator DelayedGameOver()
        {
            // 다음 단계로 넘어가기 전에 0.5초 대기
            yield return new WaitForSeconds(0.5f);
            RedBeanGameManager.instance.OnClickGameOver();
        }
        

        public void Initialize()
        {
            Debug.Log("GameStep_4 초기화 팥죽 끓이기");
            
            // Stops any game-over delay still pending from an earlier run of this step.
            StopAllCoroutines();
            maxShakeCount = RedBeanGameManager.instance.cook_shake_count; // 팥죽 흔들기 최대 횟수
            // A missing or non-positive setting falls back to 30 stirs.
            if (maxShakeCount <= 0) maxShakeCount = 30; // 팥죽 흔들기 최대 횟수
            Debug.Log("maxShakeCount : " + maxShakeCount);
            shakeCountText.text = "팥죽을 "+maxShakeCount+"번 저으면\n다음으로 넘어가요."; // 팥죽 흔들기 텍스트 초기화
            shakeCount = 0;
            UpdateShakeCountDisplay(shakeCount);
        }

        public void OnClickShake()
        {
            // Caps the count at the target, so clicks after that add nothing.
            if (shakeCount >= maxShakeCount)
            {
                Debug.Log("팥죽 흔들기 횟수가 최대치입니다.");
                return;
            }
            shakeCount++;
            Debug.Log("팥죽 흔들기 " + shakeCount);
            UpdateShakeCountDisplay(shakeCount);
            cookingPotAnimator.SetTrigger("shake");
            OnClickNextStep();
        }

        private void UpdateShakeCountDisplay(int shakeCount)
        {
            shakeScoreBoard.Find("Text_ShakeCount").GetComponent<Animator>().SetTrigger("Shake");
            // D2 pads to two digits: at 7 of 30 stirs the count shows 07 and the remaining count
            // shows 23회.
            shakeScoreBoard.Find("Text_ShakeCount").GetComponent<TextMeshProUGUI>().text = shakeCount.ToString("D2"); // 팥죽 흔들기 텍스트 업데이트
            shakeScoreBoard.Find("Text_TargetCount").GetComponent<TextMeshProUGUI>().text = (maxShakeCount - shakeCount).ToString("D2") + "회"; // 팥죽 흔들기 텍스트 업데이트
        }
    }
    

}
