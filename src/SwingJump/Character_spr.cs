using UnityEngine;
using UnityEngine.UI;

namespace SwingJump
{
    public class Character_spr : MonoBehaviour
    {
        [SerializeField] private Sprite[] sprites;
        private Image image;
        private float nextFrameTime;

        [SerializeField] private float minAnimSpeed = 0.5f; // УжДы ОжДЯИЛРЬМЧ МгЕЕ (ДРИгСі)
        [SerializeField] private float maxAnimSpeed = 0.02f; // УжМв ОжДЯИЛРЬМЧ МгЕЕ (ЛЁЗССќ)
        private float currentAnimSpeed = 0.5f; // ЧіРч ОжДЯИЛРЬМЧ МгЕЕ
        [SerializeField] private float powerIncreaseRate = 2f;  // СјЧр ЙцЧтРЧ ХАИІ ДЉИІ ЖЇ СѕАЁЧЯДТ МгЕЕ
        [SerializeField] private float powerDecreaseRate = 1f;   // Раад ЙцЧтРЧ ХАИІ ДЉИІ ЖЇ АЈМвЧЯДТ МгЕЕ
        [SerializeField] private float naturalPowerDecay = 0.5f; // РкПЌ АЈМв МгЕЕ
        [SerializeField] private float maxPower = 10f;  // УжДы ЧўПЌ

        private float power;
        private float currentFrame;  // МвМі СЁ НКЧСЖѓРЬЦЎ ЗЛДѕИЕ
        private bool isPlaying;
        private bool isForward = true;
        private int basicFrame;
        public float Power { get { return power; } }

        void Start()
        {
            image = GetComponent<Image>();
            if (sprites != null && sprites.Length > 0)
            {
                // The middle sprite is the resting frame the swing starts from and returns to.
                basicFrame = sprites.Length / 2;
            }
        }
        public void PlayStart()
        {
            if (sprites == null || sprites.Length == 0) return;

            isPlaying = true;
            isForward = true;
            currentFrame = basicFrame; // 18ЙјТА НКЧСЖѓРЬЦЎРИЗЮ НУРл
            currentAnimSpeed = minAnimSpeed; // УЪБтАЊ МГСЄ
            image.sprite = sprites[Mathf.FloorToInt(currentFrame)];
        }
        private void Update()
        {
            if (!isPlaying || sprites == null || sprites.Length == 0) return;

            bool isInput = false;

            // РдЗТПЁ ЕћЖѓ ЧўПЌ СЖР§
            if ((isForward && Input.GetKey(KeyCode.RightArrow)) ||
                (!isForward && Input.GetKey(KeyCode.LeftArrow)))
            {
                power = Mathf.Min(power + powerIncreaseRate * Time.deltaTime, maxPower);
                isInput = true;
            }
            else if ((isForward && Input.GetKey(KeyCode.LeftArrow)) ||
                     (!isForward && Input.GetKey(KeyCode.RightArrow)))
            {
                power = Mathf.Max(power - powerDecreaseRate * Time.deltaTime, 0);
                isInput = true;
            }

            // ХАИІ ЖМ ЛѓХТПЁМ­ РкПЌ АЈМв
            if (!isInput)
            {
                power = Mathf.Max(power - naturalPowerDecay * Time.deltaTime, 0);
            }

            // ЧўПЌПЁ ЕћЖѓ ОжДЯИЛРЬМЧ МгЕЕ СЖР§ (ЕПРЯЧб МгЕЕ)
            currentAnimSpeed = 0.2f;

            // ЧСЗЙРг РќШЏ
            if (Time.time >= nextFrameTime)
            {
                if (power > 0)
                {
                    // ХААЁ ДЉИЎБт НУРлЧЯИщ ЧСЗЙРг РќШЏ НУРл
                    currentFrame += isForward ? 1 : -1;

                    // ЧўПЌПЁ ЕћЖѓ ЙќРЇ СЖР§
                    float powerRange = (sprites.Length - basicFrame) * (power / maxPower);
                    float maxFrame = Mathf.Min(basicFrame + powerRange, sprites.Length - 1);
                    float minFrame = Mathf.Max(basicFrame - powerRange, 0);

                    // ЙќРЇ ЗЮСї РћПы
                    if (currentFrame >= maxFrame)
                    {
                        currentFrame = maxFrame;
                        isForward = false;
                    }
                    else if (currentFrame <= minFrame)
                    {
                        currentFrame = minFrame;
                        isForward = true;
                    }
                }
                else
                {
                    // ХАИІ ЖМИщ 18ЙјТА РЇФЁЗЮ КЙБЭ
                    currentFrame = Mathf.MoveTowards(currentFrame, basicFrame, 0.5f);
                }

                // УжСО РЬЙЬСі РћПы
                currentFrame = Mathf.Clamp(currentFrame, 0, sprites.Length - 1);
                image.sprite = sprites[Mathf.FloorToInt(currentFrame)];

                // ДйРН ЧСЗЙРг ТїЗЪ СіСЄ
                nextFrameTime = Time.time + currentAnimSpeed;
            }
        }
    }
}
