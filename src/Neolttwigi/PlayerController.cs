using System;
using UnityEngine;

namespace Neolttwigi
{
    public class PlayerController : MonoBehaviour
    {
        public int minJumpPower = 800;   // УжМв СЁЧС ШћРЧ ХЉБт
        public int maxJumpPower = 2500;   // УжДы СЁЧС ШћРЧ ХЉБт
        private float verticalSpeed;
        public bool isJumping;
        private float upwardAcceleration = -400f; // ЛѓНТ СпПЁ СпЗТРЛ СѕАЁНУХАДТ АЊ
        private float fallAcceleration = -400f;
        public RectTransform landedAnchor;
        public RectTransform area;
        public Action OnLandingAction;
        public Action OnJumpAction;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (isJumping)
            {
                //СпЗТРЛ РћПыЧиКМБюПф?
                if (verticalSpeed > 0)
                {
                    // ЛѓНТ СпРЯ ЖЇ Дѕ ХЉАд СѕАЁ
                    verticalSpeed += upwardAcceleration * Time.deltaTime * 10f;
                }
                else
                {
                    // ЧЯЖє СпРЯ ЖЇ ДѕКъАд СѕАЁ
                    verticalSpeed += fallAcceleration * Time.deltaTime * 10f;
                }
                // РЇФЁ КЏШ­ Рћ¿ы
                GetComponent<RectTransform>().anchoredPosition += new Vector2(0f, verticalSpeed * Time.deltaTime);
            }
            // Landing counts only while falling, so a jump that starts at the anchor height is not
            // ended on its first frame.
            if (isJumping && verticalSpeed < 0 && GetComponent<RectTransform>().anchoredPosition.y <= GetLandedAnchorPosition().y)
            {
                Debug.Log("랜딩했다.");
                verticalSpeed = 0;
                isJumping = false; // СЁЧС ЛѓХТ СОЗс
                OnLandingAction?.Invoke();
            }


            if (!isJumping)
            {
                // ТјСі ЛѓХТРЯ ЖЇДТ landedAnchorРЧ РЇФЁПЁ ДыЧи ЛѓДы РЇФЁ РћПы
                MoveToLandedAnchor();
            }
        }
        /// <summary>
        /// When the object is disabled it is put back on the anchor and its jump state cleared, so
        /// the next play starts grounded.
        /// </summary>
        private void OnDisable()
        {
            Debug.Log("비활성 초기화");
            MoveToLandedAnchor();

            verticalSpeed = 0;
            isJumping = false;
        }
        public void Jump(float jumpPower)
        {
            // The maximum comes from the loaded setting and is raised to at least minJumpPower.
            maxJumpPower = GameManager.instance.maxjumppower;
            if(maxJumpPower < minJumpPower)
            {
                maxJumpPower = minJumpPower;
            }
            MoveToLandedAnchor();
            // Maps input from 0 to 100 onto the range from min to max; 50 with 800 to 2500 gives a
            // speed of 1650.
            jumpPower = Mathf.Lerp(minJumpPower, maxJumpPower, jumpPower / 100f);
            verticalSpeed = jumpPower;
            isJumping = true;
            OnJumpAction?.Invoke();
            Debug.Log("Jump: " + jumpPower);
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
        }
        /// <summary>
        /// Converts the anchor's position to a local point in area, then shifts it by half the area
        /// size so it is measured from the area's lower-left corner.
        /// </summary>
        public Vector2 GetLandedAnchorPosition()
        {
            // landedAnchorРЧ ШЏАц РЇФЁИІ variableAreaРЧ ШЏАц РЇФЁЗЮ КЏАц
            Vector2 anchorEnvPosition = RectTransformUtility.WorldToScreenPoint(Camera.main, landedAnchor.position);
            Vector2 areaEnvPosition;
            // variableAreaРЧ ШЏАц РЇФЁ
            RectTransformUtility.ScreenPointToLocalPointInRectangle(area, anchorEnvPosition, Camera.main, out areaEnvPosition);
            return areaEnvPosition + new Vector2(area.rect.size.x / 2, area.rect.size.y / 2);
        }
        void MoveToLandedAnchor()
        {
            // landedAnchorРЧ РЇФЁПЁ ДыЧи RectTransformРЛ ЧиДч РЇФЁЗЮ РЬЕП
            Vector2 playerPosition = GetComponent<RectTransform>().anchoredPosition;
            GetComponent<RectTransform>().anchoredPosition = new Vector2(playerPosition.x, GetLandedAnchorPosition().y);
        }
    }
}
