/*
 * Fills the result screen with the final score and the number of successful jumps, both read from
 * the GamePlay referenced by GameManager.instance, when SetState enters the Result state.
 */
using TMPro;
using UnityEngine;

namespace Neolttwigi
{
    public class GameOver : MonoBehaviour
    {
        public TextMeshProUGUI scoreText;
        public TextMeshProUGUI successCountText;
        internal void ShowResult()
        {
            scoreText.text = string.Format("{0:N0}<size=55%>점</size>", GameManager.instance.gamePlay.score);
            successCountText.text = string.Format("총 {0}번의 널뛰기에\n성공했어요!",
                GameManager.instance.gamePlay.jumpSuccessCount);

        }
    }
}
