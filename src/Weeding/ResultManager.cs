/*
 * Formats a total time in seconds as minutes and seconds for the final result text, and sends the
 * player back to the intro state when Home is pressed.
 */
using TMPro;
using UnityEngine;

namespace Weeding
{
    public class ResultManager : MonoBehaviour
    {
        public TextMeshProUGUI totalTimeText;

        void Start()
        {

        }
        public void SetShow(float totalTime)
        {
            // For example, 200.4 s is shown as 03 minutes and 20 seconds.
            int minutes = Mathf.FloorToInt(totalTime / 60);
            int seconds = Mathf.FloorToInt(totalTime % 60);
            totalTimeText.text = $"총 {minutes:00}분 {seconds:00}초 만에\n벌초를 성공했어요!";

        }

        public void OnHomeButton()
        {
            GameManaager.instance.setState(GameManaager.GameState.Intro);
        }
    }
}
