using UnityEngine;

namespace SwingJump
{
    public class Character : MonoBehaviour
    {
        [Header("회전 설정")]
        private float maxRotationAngle = 90f;  // УжДы ШИРќ ЙќРЇ (-90ЕЕ ~ 90ЕЕ)
        private float swingForce = 1f;  // ШИРќ СјЧр МгЕЕ
        private float naturalDamping = 0.2f;  // РкПЌ АШМв
        private float brakingForce = 2f;  // ЙнДы ЙцЧт ШёЕё НУ СІЕП АЁМгЕЕ
        private float maxAngularVelocity = 4f;  // УжДы ШИРќ МгЕЕ

        private float currentAngle;    // ЧіРч ШИРќ АЂЕЕ
        private float angularVelocity; // ШИРќ МгЕЕ
        private bool isPlaying;       // ЧУЗЙРЬ ЛѓХТ
        private bool isSwinging;      // ШёЕы СпРЮСі ПЉКЮ

        [Header("점프 설정")]
        public GameObject jumpObjectPrefab;    // СЁЧСРЛ Чв ПРКъСЇЦЎ ЧСИЎЦе
        public Transform spawnPoint;           // ПРКъСЇЦЎАЁ Л§МКЕЩ РЇФЁ
        private float baseJumpForceX = 1500f; // БтКЛ СЁЧС Чћ XУр
        private float baseJumpForceY = 1500f; // БтКЛ СЁЧС Чћ YУр
        private float angleMultiplier = 5f;   // АЂЕЕПЁ ЕћЖѓ ФЋЗЮСіИІ ДРГЊАд СЖР§


        void Update()
        {
            if (!isPlaying) return;

            HandleSwingPhysics();
            ApplyRotation();
        }

        void HandleSwingPhysics()
        {
            // Until an arrow key is pressed the swing is still; the first press sets a small start
            // velocity toward that side.
            if (!isSwinging)
            {
                // ШёЕы НУРл: ОЦЙЋ ЙцЧтХАГЊ ДЉИЃИщ ШИРќ НУРл
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    isSwinging = true;
                    angularVelocity = swingForce / 5f; // ЙЋАд ФЋПюХЭРЇЗЮ СїСЂ Рћ¿ы
                }
                else if (Input.GetKey(KeyCode.LeftArrow))
                {
                    isSwinging = true;
                    angularVelocity = -swingForce / 5f; // ЙЋАд ФЋПюХЭРЇЗЮ СїСЂ Рћ¿ы
                }
                return;
            }

            // Pendulum-style pull back toward zero degrees, strongest at plus or minus 90.
            float gravityEffect = -9.81f * Mathf.Sin(currentAngle * Mathf.Deg2Rad);

            // Pushing in the direction of travel adds force, and velocity is capped at plus or
            // minus maxAngularVelocity.
            if (IsCorrectTiming())
            {
                float correctForce = swingForce * Mathf.Sign(angularVelocity);
                gravityEffect += correctForce;
                angularVelocity = Mathf.Clamp(angularVelocity, -maxAngularVelocity, maxAngularVelocity);
            }
            else if (IsWrongTiming())
            {
                angularVelocity *= (1f - brakingForce * Time.deltaTime);
            }
            else
            {
                angularVelocity *= (1f - naturalDamping * Time.deltaTime);
            }

            angularVelocity += gravityEffect * Time.deltaTime;
            // Velocity is scaled by 60 when turned into degrees.
            currentAngle += angularVelocity * Time.deltaTime * 60f;

            // НКЦфРЬНК ХА РдЗТ НУ СЁЧС
            if (Input.GetKeyDown(KeyCode.Space) && isSwinging)
            {
                Jump();
                isPlaying = false;
            }
        }

        bool IsCorrectTiming()
        {
            return (angularVelocity > 0 && Input.GetKey(KeyCode.RightArrow)) ||
                   (angularVelocity < 0 && Input.GetKey(KeyCode.LeftArrow));
        }

        bool IsWrongTiming()
        {
            // At or past plus or minus 90 degrees the opposite key no longer brakes the swing.
            if (currentAngle >= maxRotationAngle || currentAngle <= -maxRotationAngle)
                return false;

            return (angularVelocity > 0 && Input.GetKey(KeyCode.LeftArrow)) ||
                   (angularVelocity < 0 && Input.GetKey(KeyCode.RightArrow));
        }

        void ApplyRotation()
        {
            transform.rotation = Quaternion.Euler(0f, 0f, currentAngle);
        }

        private void Jump()
        {
            // Canvas ТќСЖ АЁСЎПРБт
            Canvas canvas = FindObjectOfType<Canvas>();
            if (canvas == null) return;

            // ЧСИЎЦеРЛ Canvas ОЦЗЁРЧ objectContainerПЁ Л§МК
            GameObject jumpObject = Instantiate(jumpObjectPrefab, canvas.transform);

            // Л§МКЕШ ПРКъСЇЦЎРЧ RectTransform АЁСЎПРБт
            RectTransform jumpObjectRect = jumpObject.GetComponent<RectTransform>();
            Shoes jumpScript = jumpObject.GetComponent<Shoes>();

            if (jumpObjectRect != null && jumpScript != null)
            {
                // spawnPointРЧ РЇФЁИІ canvasРЧ local СТЧЅЗЮ КЏШЏ
                Vector2 localPoint;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(
                    canvas.transform as RectTransform, 
                    RectTransformUtility.WorldToScreenPoint(canvas.worldCamera, spawnPoint.position), 
                    canvas.worldCamera, 
                    out localPoint
                );

                // О№ЗС ПРКъСЇЦЎРЧ З№Ф§ЦЎ РЇФЁИІ КЏШЏЕШ РЇФЁЗЮ МГСЄ
                jumpObjectRect.anchoredPosition = localPoint;

                float radians = currentAngle * Mathf.Deg2Rad; // АЂЕЕИІ ЖѓЕ№ОШРИЗЮ КЏШЏ
                // 1. ШИРќ МгЕЕ БтЙн ШћАњ ЙцЧт АсСЄ
                float gravityEffect = -9.81f * Mathf.Sin(currentAngle * Mathf.Deg2Rad);
                float angularEffect = Mathf.Abs(angularVelocity) * angleMultiplier;
                float forwardBonus = Mathf.Abs(gravityEffect) * 15f; // СпЗТ ШПАњИІ БтРЧИ
                // 2. 45ЕЕ ЧСИАЦУ СЖР§ УпАЁ
                float perfectAngle = 45f;
                float angleRange = 15f; // 30ЕЕ ~ 60ЕЕ ЙќРЇ
                float currentAbs = Mathf.Abs(currentAngle);
                float prefectBonus = 0;
                // The bonus is largest at exactly 45 degrees and falls off linearly to zero at 30
                // and 60; at 40 it is (1 - 5/15) * 2000, about 1333.
                if (currentAbs >= perfectAngle - angleRange && currentAbs <= perfectAngle + angleRange)
                {
                    float deviation = Mathf.Abs(currentAbs - perfectAngle);

                    prefectBonus = (1f - (deviation / angleRange)) * 2000; // УжСО ШЙЕц АЊРК СЖР§ ДыУМ АЁДЩ МіФЁ
                }
                Vector2 jumpForce = new Vector2(
                    baseJumpForceX * Mathf.Cos(radians),
                    baseJumpForceY * Mathf.Sin(radians)
                );

                // 3. СЁЧС ЙцЧт СЄБдШ­
                jumpForce = jumpForce.normalized * (baseJumpForceX + (angularEffect + forwardBonus) + prefectBonus);

                // 4. НКХЉИГЦЎПЁ СЁЧС Чћ РќДо
                jumpScript.Initialize(jumpForce);
            }
        }
        public void PlayStart()
        {
            isPlaying = true;
            isSwinging = false;
            currentAngle = 0f;
            angularVelocity = 0f;
            transform.rotation = Quaternion.identity;
        }
    }

}
