/*
 * Each LateUpdate, after the target has moved, eases this RectTransform toward the opposite of the
 * target's anchored position plus an offset, which keeps the target roughly fixed on screen. At 60
 * fps with smoothSpeed 5, about 8% of the gap closes each frame.
 */
using UnityEngine;

namespace SwingJump
{
    public class CanvasFollower : MonoBehaviour
    {
        public RectTransform target;
        [SerializeField] private float smoothSpeed = 5f;
        [SerializeField] private Vector2 offset = new Vector2(0f, 0f);

        private RectTransform canvasRect;

        void Start()
        {
            canvasRect = GetComponent<RectTransform>();
        }

        void LateUpdate()
        {
            if (target == null) return;

            Vector2 targetPosition = -target.anchoredPosition + offset;
            canvasRect.anchoredPosition = Vector2.Lerp(canvasRect.anchoredPosition, targetPosition, smoothSpeed * Time.deltaTime);
        }
    }
}
