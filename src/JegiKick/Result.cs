/*
 * Fills the result screen's texts for the score, the total kick count and the best combo.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JegiKick
{
    public class Result : MonoBehaviour
    {
        [SerializeField]
        private Text scoreText;
        [SerializeField]
        private Text kickCountText;
        [SerializeField]
        private Text maxComboText;

        void Start()
        {

        }

        public void SetResult(int _score, int _maxCombo, int _kickCount)
        {
            if (_score >= 1000)
            {
                // Scores of 1000 and up get the current culture's group separator, for example
                // 12345 becomes 12,345 under comma grouping; smaller scores are written plainly.
                scoreText.text = _score.ToString("0,000");

            }
            else {
                scoreText.text = _score.ToString();
            }
            scoreText.text += "점";

            kickCountText.text = string.Format("총 {0}번의 제기를 찼어요!",_kickCount);
            maxComboText.text = string.Format("최대 연속 제기차기 횟수 : {0}회", _maxCombo);
        }

        void Update()
        {

        }
    }
}
