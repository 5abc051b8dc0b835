/*
 * Displays a score popup that rises and fades out over one second before removing its own object.
 * Nothing happens until SetScore fetches the text component and starts the coroutine.
 */
using TMPro;
using UnityEngine;
namespace SongpyeonEating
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

        System.Collections.IEnumerator ScoreAnimation()
        {
            Color textColor = scoreText.color;
            float elapsedTime = 0f;

            while (elapsedTime < destroyTime) {
                // Translation is scaled by frame time, so the label rises about 100 units per
                // second whatever the frame rate.
                transform.GetComponent<RectTransform>().Translate(moveVector * moveSpeed * Time.deltaTime);
                // Opacity goes from 1 toward 0; at elapsed 0.25 s it is 0.75, and the object is
                // destroyed once elapsed reaches 1 s.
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
