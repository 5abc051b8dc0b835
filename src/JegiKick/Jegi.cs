using UnityEngine;

namespace JegiKick
{
    /// <summary>
    /// Jegi movement: it waits, then falls, and each kick sends it on a sine arc to a random X that
    /// gets further away as kicks succeed.
    /// </summary>
    public class Jegi : MonoBehaviour
    {
        // 움직임 설정
        private const float RANGE_INCREMENT = 50f;
        private float minAmplitude = 500f;  // 최소 진폭
        private float maxAmplitude = 700f;  // 최대 진폭
        private float frequency = 2f;        // 진동 주파수
        private float moveSpeed = 0.25f;
        private float fallSpeed = 250f;      // 자유낙하 속도
        private float moveRange = 500f;     // 이동 범위

         // 상태 관리
        private enum JegiState
        {
            Waiting,    // 대기
            FreeFall,   // 자유낙하
            Moving,     // 이동
            Falling     // 떨어짐
        }
        
        private RectTransform rectTransform;
        private Canvas canvas;
        private Vector2 initialPosition;  // 시작 위치

        /// <summary>
        /// Start switches this to Waiting, so the first drop comes after WAIT_TIME.
        /// </summary>
        private JegiState currentState = JegiState.FreeFall;
        private Vector2 startPosition;    // 시작 위치
        private float targetX;            // 목표 X 좌표
        private float currentTime;        // 현재 시간값
        private float journeyLength;      // 이동 거리
        
        // 제기 성공 시 관련 변수들
        private const float SPEED_INCREMENT = 0.02f;
        private float currentAmplitude;
        private float speedMultiplier = 1f;
        private int successCount;         // 제기 성공 횟수

         // 대기 시간 관리
        private float waitTimer = 0f;
        private const float WAIT_TIME = 1f;

        void Start()
        {
            rectTransform = GetComponent<RectTransform>();
            canvas = GetComponentInParent<Canvas>();
            
            // 초기 위치 저장
            initialPosition = rectTransform.anchoredPosition;
            startPosition = initialPosition;
            targetX = initialPosition.x;
            
            currentState = JegiState.Waiting;
            waitTimer = 0f;
        }

        /// <summary>
        /// Used when ResetPosition runs before Start; it captures the current position as the home
        /// position.
        /// </summary>
        public void Initialize()
        {
            rectTransform = GetComponent<RectTransform>();
            canvas = GetComponentInParent<Canvas>();
            
            // 초기 위치 저장
            initialPosition = rectTransform.anchoredPosition;
            startPosition = initialPosition;
            targetX = initialPosition.x;
            
            currentState = JegiState.FreeFall;
        }

        void Update()
        {

            // The Return key kicks the jegi directly, with no hit test and no score.
            if (Input.GetKeyDown(KeyCode.Return)) {
                Kick();
            }
            
            switch (currentState)
            {
                case JegiState.Waiting:
                    HandleWaiting();
                    break;
                case JegiState.FreeFall:
                case JegiState.Falling:
                    HandleFalling();
                    break;
                case JegiState.Moving:
                    HandleMoving();
                    break;
            }
        }
        
        void HandleWaiting()
        {
            // 대기 시간 체크
            waitTimer += Time.deltaTime;
            if (waitTimer >= WAIT_TIME)
            {
                currentState = JegiState.FreeFall;
            }
        }
              
        void HandleFalling()
        {
            // 자유낙하 처리
            float newY = rectTransform.anchoredPosition.y - (fallSpeed * Time.deltaTime);
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, newY);
        }
        

        void HandleMoving()
        {
            // 시간값 업데이트 (비율 기반)
            currentTime += Time.deltaTime * speedMultiplier;
            // Progress runs from 0 to 1; with moveSpeed 0.25 and speedMultiplier 1 the arc takes 4
            // seconds.
            float fractionOfJourney = Mathf.Clamp01(currentTime * moveSpeed);
            
            // X 위치 계산 (일정한 비율로)
            float currentX = Mathf.Lerp(startPosition.x, targetX, fractionOfJourney);
            
            // Y 위치 계산 (0도에서 시작해서 근원점으로 돌아오는 곡선)
            // 2 * PI 라디안 = 360도 = 한 주기
            float yOffset = currentAmplitude * Mathf.Sin(2 * Mathf.PI * fractionOfJourney);
            // One full sine period: the jegi rises to the amplitude, comes back to the start
            // height at 0.5, dips below it and returns at 1. The Moving state never ends by
            // itself; the miss check below -500 or another kick takes over.
            float currentY = startPosition.y + yOffset;
            
            // 최종 위치 적용
            rectTransform.anchoredPosition = new Vector2(currentX, currentY);


            bool movingRight = targetX > startPosition.x;
            
            // 현재 위치의 변화율 계산
            float currentYFactor = Mathf.Sin(2 * Mathf.PI * fractionOfJourney);
            // Compares with the sine value one percent earlier to tell whether the curve is rising
            // or falling at this point.
            float nextYFactor = Mathf.Sin(2 * Mathf.PI * (fractionOfJourney - 0.01f));
            
            // 회전 각도 계산
            float rotationZ;
            if (currentYFactor > nextYFactor)  // 시계방향 (상승 구간)
            {
                // Sin 값이 0에서 1로 증가하는 구간: 0도 → 180도
                float normalizedValue = currentYFactor;
                rotationZ = Mathf.Lerp(0f, 180f, normalizedValue);
                
                // 오른쪽으로 이동할 때는 오른쪽으로 기울어짐 (시계방향)
                if (movingRight)
                    rotationZ = -rotationZ;
                    
                transform.rotation = Quaternion.Euler(0, 0, rotationZ);
            }
            else  // 반시계방향 (하강 구간)
            {
                // Sin 값이 1에서 0으로 감소하는 구간: 180도 → 360도
                float normalizedValue = 1f - Mathf.Abs(currentYFactor);
                rotationZ = Mathf.Lerp(180f, 360f, normalizedValue);
                
                // 마찬가지로 오른쪽 이동시 반대 방향으로 회전
                if (movingRight)
                    rotationZ = -rotationZ;
                    
                transform.rotation = Quaternion.Euler(0, 0, rotationZ);
            }
        }
        

        public void Kick()
        {   
            // The next arc begins wherever the jegi is now, which allows kicks in mid-air.
            startPosition = rectTransform.anchoredPosition;            
            // 25번 성공하면 먼 거리 확률이 1이 되도록
            float distanceFactor = Mathf.Clamp01(successCount * SPEED_INCREMENT);
            Debug.Log("distanceFactor : "+ distanceFactor);
            // 성공해서 난이도를 올릴 수록 이동거리 증가
            float rangeMultiplier;
            if (Random.value < 0.5f + distanceFactor)
            {
                // A far target is half to all of moveRange away; a near one is 0 to half of it.
                rangeMultiplier = Random.Range(moveRange*0.5f, moveRange);
                Debug.Log($"먼 거리");
            }
            else
            {
                rangeMultiplier = Random.Range(0, moveRange*0.5f);
            }

            float canvasWidth = canvas.GetComponent<RectTransform>().rect.width;

            float randomValue = startPosition.x + ((Random.value < 0.5f) ? -rangeMultiplier:rangeMultiplier);
            // The target X stays 100 units away from each canvas edge.
            float minX = -canvasWidth / 2f + 100;
            float maxX = canvasWidth / 2f - 100;
            targetX = Mathf.Clamp(randomValue, minX, maxX);

            currentAmplitude = Random.Range(minAmplitude, maxAmplitude);
            currentTime = 0f;
            currentState = JegiState.Moving;

            // This runs after the target is picked, so the wider range only applies from the next
            // kick.
            OnKickSuccess();
        }

        public void OnKickSuccess()
        {
            successCount++;
            float maxX = canvas.GetComponent<RectTransform>().rect.width / 2f - 100;
            // The range grows by 50 each success but never goes beyond the half-width of the
            // canvas minus 100.
            moveRange = Mathf.Min(moveRange + RANGE_INCREMENT, maxX);
        }

        public void ResetPosition()
        {
            if (rectTransform == null)
            {
                Initialize();
            }
            transform.rotation = Quaternion.identity;
            // 저장된 초기 위치로 복귀
            rectTransform.anchoredPosition = initialPosition;
            currentState = JegiState.Waiting;
            waitTimer = 0f;
            
            // 모든 변수 초기화
            currentTime = 0f;
            speedMultiplier = 1f;
            moveSpeed = 0.25f;
            currentAmplitude = minAmplitude;
            // The reset range is 300, lower than the 500 the field starts with, so later rounds
            // begin with shorter arcs.
            moveRange = 300f;
            successCount = 0;
        }
    }
}
