/*
 * Shows a floating score label such as +20 that drifts upward and fades, then destroys its own
 * object. SetScore must be called to fetch the text component and start the animation coroutine.
 */
using UnityEngine;
using TMPro;
using System.Collections;

namespace JegiKick
{
    public class Score : MonoBehaviour
    {

        TextMeshProUGUI scoreText;

        Vector3 moveVector = Vector3.up;
        float moveSpeed = 100f;
        float destroyTime = 1f;
        // Start is called once before the first execution of Update after the MonoBehaviour is created
        void Start()
        {
        
        }

        public void SetScore(int score)
        {
            scoreText = GetComponent<TextMeshProUGUI>();
            if (score >= 0)
            {
                scoreText.text = "+" + score.ToString();
            }
            else {
                scoreText.text = score.ToString();
            }
            StartCoroutine(ScoreAnimation());
        }

        IEnumerator ScoreAnimation()
        {
            Color textColor = scoreText.color;
            float elapsedTime = 0f;

            while (elapsedTime < destroyTime) {
                // Moves upward at 100 units per second, so about 100 units over the one-second
                // lifetime.
                transform.GetComponent<RectTransform>().Translate(moveVector * moveSpeed * Time.deltaTime);
                // Alpha falls linearly with elapsed time: halfway through the 1 s lifetime it is
                // 0.5.
                textColor.a = Mathf.Lerp(1f, 0f, elapsedTime / destroyTime);
                scoreText.color = textColor;
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            Destroy(gameObject);
        }

        // Update is called once per frame
        void Update()
        {
        
        }
    }
}
