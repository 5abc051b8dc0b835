/*
 * Manages one pair of pictures. At Start it takes every button under the sub picture as a hidden
 * spot, clones each into the main picture at the same position, and counts the spots. Clicking
 * either copy of a spot lowers the count, reports it through actionSuccess, marks both pictures
 * and hides both copies. Any other click on the box reports actionWrong and leaves a mark that
 * SelfDestroy fades out and removes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace SpotTheDifference
{
    public class PictureBox : MonoBehaviour, IPointerClickHandler
    {
        public List<Button> sampleButtonList = new List<Button>();
        private Transform successEffectBrush;
        private Transform wrongEffectBrush;
        private Transform originPictureContainer;
        private Transform wrongPictureContainer;
        internal Action<int> actionSuccess;
        internal Action actionWrong;
        private int remainSpotCount;

        private void Awake()
        {
            originPictureContainer = transform.Find("Picture_Main");
            wrongPictureContainer = transform.Find("Picture_Sub");
            // The effect brushes are looked up on the parent, which GamePlay sets to its picture
            // container, so they must be siblings of this box there.
            successEffectBrush = transform.parent.Find("dummyIconSuccess");
            wrongEffectBrush = transform.parent.Find("dummyIconWrong");

            if (transform.Find("dummy") != null)
            {
                transform.Find("dummy").gameObject.SetActive(false);
            }

        }
        // Start is called before the first frame update
        void Start()
        {
            // Passing true includes inactive buttons, so spots that start hidden still count.
            sampleButtonList = wrongPictureContainer.GetComponentsInChildren<Button>(true).ToList();

            //각 오브젝트에 onClick 리스너 등록
            for (int i = 0; i < sampleButtonList.Count; ++i)
            {
                Button originButton = sampleButtonList[i];

                // A zero multiplier makes the button's tint fully transparent, so a spot gives no
                // visible hint.
                originButton.colors = new ColorBlock() { colorMultiplier = 0 };
                // The original and its copy share the name Checker_i, which lets a click on either
                // one find and hide both.
                originButton.name = string.Format("Checker_{0}", i);
                originButton.onClick.AddListener(() => OnClickSuccess(originButton));

                Button copyButton = Instantiate(originButton, originPictureContainer);
                copyButton.GetComponent<RectTransform>().anchoredPosition = originButton.GetComponent<RectTransform>().anchoredPosition;
                copyButton.gameObject.SetActive(true);
                copyButton.name = string.Format("Checker_{0}", i);
                copyButton.onClick.AddListener(() => OnClickSuccess(copyButton));
            }

            remainSpotCount = sampleButtonList.Count;
        }

        private void OnClickSuccess(Button button)
        {
            // Each spot counts only once, because both of its buttons are hidden at the end; with
            // 5 spots, the first find sends 4.
            remainSpotCount--;
            actionSuccess?.Invoke(remainSpotCount);
            
            //success image effect - (button position)
            Vector2 other = button.GetComponent<RectTransform>().anchoredPosition;
            var successEffect = (Instantiate(successEffectBrush, originPictureContainer));
            successEffect.GetComponent<RectTransform>().anchoredPosition = other;
            successEffect.gameObject.SetActive(true);

            var successEffect2 = (Instantiate(successEffectBrush, wrongPictureContainer));
            successEffect2.GetComponent<RectTransform>().anchoredPosition = other;
            successEffect2.gameObject.SetActive(true);

            originPictureContainer.Find(button.name).gameObject.SetActive(false);
            wrongPictureContainer.Find(button.name).gameObject.SetActive(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // A click on a checker button is handled by the button itself and does not reach this
            // method, so only misses land here. The click point is converted into this box's local
            // space to place the mark.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out Vector2 localPoint))
            {
                actionWrong?.Invoke();

                //wrong image effect
                var wrongEffect =  (Instantiate(wrongEffectBrush, transform));
                wrongEffect.GetComponent<RectTransform>().anchoredPosition = localPoint;
                // SelfDestroy is added before activation, so its Start runs once the mark is
                // shown.
                wrongEffect.gameObject.AddComponent<SelfDestroy>();
                wrongEffect.gameObject.SetActive(true);
            }
        }
    }

    public class SelfDestroy : MonoBehaviour
    {
        public float fadeDuration = 0.5f; // Duration of the fade-out effect

        /// <summary>
        /// The mark object is expected to carry a CanvasGroup, whose alpha drives the fade.
        /// </summary>
        private CanvasGroup canvasGroup; // CanvasGroup to control fade

        private void Start()
        {
            // Get the CanvasGroup component
            canvasGroup = GetComponent<CanvasGroup>();

            // Wait, fade out and destroy
            StartCoroutine(FadeOutAndDestroy());
        }

        private IEnumerator FadeOutAndDestroy()
        {
            // Start with the current alpha value
            float startAlpha = canvasGroup.alpha;
            float elapsed = 0f;

            // Wait for 1 second before starting the fade-out
            yield return new WaitForSeconds(1f);

            // Fade out over the fade duration
            while (elapsed < fadeDuration)
            {
                elapsed += Time.deltaTime;
                // Lerp clamps its factor, so the last frame lands on 0; with startAlpha 1 and a
                // 0.5 s fade, alpha is 0.5 after 0.25 s.
                canvasGroup.alpha = Mathf.Lerp(startAlpha, 0f, elapsed / fadeDuration);
                yield return null; // Wait for the next frame
            }

            // Destroy the object after fade-out
            Destroy(gameObject);
        }
    }
}
