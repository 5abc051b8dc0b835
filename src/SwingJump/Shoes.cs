/*
 * Flies a UI element along a gravity arc in canvas coordinates. Initialize sets the launch
 * velocity and start point, and needs Awake to have cached rectTransform first. Update then
 * reports the horizontal distance once the element falls below -500, and destroys it three seconds
 * later.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SwingJump
{
    public class Shoes : MonoBehaviour
    {
        /// <summary>
        /// Canvas units per second squared, so an element at rest reaches -500 vertical speed after
        /// half a second.
        /// </summary>
        private float gravity = 1000f;
        private RectTransform rectTransform;
        private bool isMoving = true;
        private Vector2 velocity;
        private float currentTime = 0f;
        private Vector2 startPosition; // 발사 위치

        private void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
        }

        public void Initialize(Vector2 initialVelocity)
        {
            velocity = initialVelocity;
            startPosition = rectTransform.anchoredPosition;
            isMoving = true;
        }

        private void Update()
        {
            if (!isMoving) return;

            // 计算重力
            velocity.y -= gravity * Time.deltaTime;

            // 更新位置
            rectTransform.anchoredPosition += velocity * Time.deltaTime;

            // 检查是否落到屏幕边界
            if (rectTransform.anchoredPosition.y < -500f)
            {
                // Clearing isMoving stops Update, so the distance is reported and the end callback
                // scheduled only once.
                isMoving = false;
                velocity = Vector2.zero;
                // 발사 위치에서 날아간 가로 거리를 캔버스 단위 정수로 넘긴다
                GameManager.instance.playPanel.SetDistance(Mathf.FloorToInt(Mathf.Abs(rectTransform.anchoredPosition.x - startPosition.x)));
                Invoke("OnShoesFlyEnd", 3);
            }
        }

        private void OnShoesFlyEnd()
        {
            GameManager.instance.playPanel.OnShoesFlyEnd();
            Destroy(gameObject);
        }

        /// <summary>
        /// Checks the position against half the screen's pixel width and height around the anchor.
        /// </summary>
        private bool IsVisibleOnScreen()
        {
            Vector2 screenBounds = new Vector2(Screen.width, Screen.height);
            Vector2 position = rectTransform.anchoredPosition;

            return position.x > -screenBounds.x / 2 &&
                   position.x < screenBounds.x / 2 &&
                   position.y > -screenBounds.y / 2 &&
                   position.y < screenBounds.y / 2;
        }
    }
}
