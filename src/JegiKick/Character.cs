/*
 * Moves a UI character left and right from the horizontal input axis, clamped to the screen width,
 * and plays a kick animation that opens a short kicking window. Update moves the character every
 * frame and closes the window once the kick timer reaches its limit. Callers read or clear
 * IsKicking to test for a hit. OnReset returns the character to the position captured in Awake,
 * with the animator paused on its first frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JegiKick
{
    public class Character : MonoBehaviour
    {
        private Animator animator;
        private RectTransform rectTransform;
        private float screenWidth;
        private Vector2 initialPosition;
        public float moveSpeed = 500f;
        private bool isKicking = false;
        private float kickTimer = 0f;
        /// <summary>
        /// Length in seconds of the kicking window that PlayKickAnimation opens and Update closes.
        /// </summary>
        private const float KICK_CHECK_TIME = 0.3f; // 애니메이션 시간에 맞춰 조정

        void Awake()
        {
            animator = GetComponent<Animator>();
            rectTransform = GetComponent<RectTransform>();
            screenWidth = Screen.width;
            // Captured once here so that OnReset can return to the anchored position set in the
            // editor.
            initialPosition = rectTransform.anchoredPosition;

            ResetAnimation();
        }


        void Update()
        {
            Move();
            
            if (isKicking)
            {
                kickTimer += Time.deltaTime;
                if (kickTimer >= KICK_CHECK_TIME)
                {
                    isKicking = false;
                }
            }
        }   

        void Move()
        {
            float moveDirection = Input.GetAxis("Horizontal");
            Vector2 pos = rectTransform.anchoredPosition;
            // Speed is in anchored units per second: at an axis value of 1 and the default 500, a
            // 0.02 s frame moves 10 units.
            float newX = pos.x + (moveDirection * moveSpeed * Time.deltaTime);
            
            // 화면 너비에 맞춰 이동 제한
            float limit = (screenWidth-200) / 2f;
            // With a 1920-pixel screen the limit is 860, so x stays within [-860, 860].
            newX = Mathf.Clamp(newX, -limit, limit);
            rectTransform.anchoredPosition = new Vector2(newX, pos.y);
        }

        public void PlayKickAnimation()
        {
            animator.enabled = true;
            animator.Play("PlayAni", 0, 0f);
            isKicking = true;
            kickTimer = 0f;
        }

        public void ResetAnimation()
        {
            // 애니메이터 초기화
            animator.enabled = true;
            // Rebind and Update(0) apply the first frame of the clip before the animator is
            // disabled, so the character holds a still pose until PlayKickAnimation enables it
            // again.
            animator.Rebind();
            animator.Update(0f);
            animator.Play("PlayAni", 0, 0f);
            animator.Update(0f);
            animator.enabled = false;
            isKicking = false;
            kickTimer = 0f;
        }

        public void OnReset()
        {
            rectTransform.anchoredPosition = initialPosition;
            ResetAnimation();
        }

        public bool IsKicking { get { return isKicking; } set { isKicking = value; } }
    }
}
