/*
 * Moves a camera smoothly toward a UI RectTransform, but never lets it go below its starting
 * height. Clearing the target snaps the camera back to where it started.
 */
using UnityEngine;

namespace SwingJump
{
    public class UICamera : MonoBehaviour
    {
        [SerializeField] private float smoothSpeed = 3f;
        [SerializeField] private Vector3 offset = new Vector3(0f, 0f, -10f);
        private RectTransform target;
        private Camera uiCamera;
        private Vector3 initialPosition;
        private Canvas canvas;

        void Awake()
        {
            uiCamera = GetComponent<Camera>();
            // Recorded once here. It sets the minimum height, the fixed depth and the reset point.
            initialPosition = transform.position;
            canvas = FindObjectOfType<Canvas>();
        }

        public void SetTarget(RectTransform newTarget)
        {
            target = newTarget;
        }

        public void ResetCamera()
        {
            target = null;
            transform.position = initialPosition;
        }

        void LateUpdate()
        {
            if (target == null)
                return;

            // RectTransform의 월드 위치
            Vector3 targetPosition = target.transform.position;

            // 초기 위치보다 위로만 이동하도록 제한
            Vector3 desiredPosition = new Vector3(
                targetPosition.x + offset.x,
                Mathf.Max(targetPosition.y + offset.y, initialPosition.y),
                initialPosition.z
            );
            // Each frame the camera moves a fraction smoothSpeed × deltaTime of the remaining gap,
            // for example 3 × 0.016 ≈ 5%, so it slows as it nears the target. Lerp clamps that
            // fraction at 1.
            transform.position = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed * Time.deltaTime);
        }
    }
}
