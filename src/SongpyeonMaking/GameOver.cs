/*
 * Builds the final screen of a songpyeon-making game from the results of four step components.
 * ShowScoreBoard reads each step's result from the children of GamePlay.instance and maps each
 * result to a tag and points (A, B and C categories). It then looks up a message keyed by the
 * three tags joined with plus signs. It shows the summed points, that message and a sprite chosen
 * by the shape index.
 */
using SongpyeonMaking;
using System.Collections.Generic;
using System.Numerics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.GraphicsBuffer;

namespace SongpyeonMaking
{
    
    public class GameOver : MonoBehaviour
    {
        // 최종 이미지 리스트
        public List<Sprite> finalSpriteList;
        // 이미지
        public Image finalImage;
        /// <summary>
        /// Holds all 18 combinations of A1–A3, B1–B2 and C1–C3, keyed in the form that
        /// GetCombinedMessage builds.
        /// </summary>
        private Dictionary<string, string> messageDictionary;

        // 태그 조합
        public string GetCombinedMessage(string aTag, string bTag, string cTag)
        {
            // Tags A1, B2 and C3 give the key "A1+B2+C3"; a key that is not in the table returns a
            // fixed fallback text rather than null.
            string key = $"{aTag}+{bTag}+{cTag}";

            if (messageDictionary.TryGetValue(key, out string message))
            {
                return message;
            }
            else
            {
                return "조합에 대한 메시지가 없습니다.";
            }
        }

        public GameOver()
        {
            // Filled in the constructor so that the table exists before any ShowScoreBoard call.
            messageDictionary = new Dictionary<string, string>
        {
            // A1 = 4
            { "A1+B1+C1", "맛있는데,\n조금 덜 찐 것 같아요!"},
            { "A1+B1+C2", "최고의 송편이에요!"},
            { "A1+B1+C3", "맛있는데,\n너무 오래 찐 것 같아요!"},
            { "A1+B2+C1", "반죽이 조금\n이상하고, 덜 찐 것 같아요!" },
            { "A1+B2+C2", "반죽이 조금\n이상하지만, 맛있어요!"},
            { "A1+B2+C3", "반죽이 조금\n이상하고, 너무 오래 찐 것 같아요!"},
            // A2 = 2
            { "A2+B1+C1", "속 재료가 조금\n이상하고,\n덜 익은 것 같아요!"},
            { "A2+B1+C2", "속 재료가 조금\n이상하지만, 맛있어요!"},
            { "A2+B1+C3", "속 재료가 조금\n이상하고,\n너무 오래 찐 것 같아요!"},
            { "A2+B2+C1", "속 재료가 조금\n이상하고, 덜 찐 것 같아요!"},
            { "A2+B2+C2", "속 재료가 조금\n이상한 것 같아요!"},
            { "A2+B2+C3", "속 재료와 반죽이\n조금 이상하고,\n너무 오래 찐 것 같아요!"},
            // A3 = 1
            { "A3+B1+C1", "속 재료가 조금\n이상하고, 덜 찐 것 같아요!"},
            { "A3+B1+C2", "속 재료가 조금\n이상한 것 같아요!"},
            { "A3+B1+C3", "속 재료가 조금\n이상하고,\n너무 오래 찐 것 같아요!"},
            { "A3+B2+C1", "속 재료와 반죽이\n조금 이상하고,\n덜 찐 것 같아요!"},
            { "A3+B2+C2", "속 재료와 반죽이\n조금 이상한 것 같아요!"},
            { "A3+B2+C3", "속 재료와 반죽이\n조금 이상하고,\n너무 오래 찐 것 같아요!"}
            };
        }
        internal void ShowScoreBoard()
        {
            // The true argument lets GetComponentInChildren find components on inactive children,
            // which matters because the play panel is hidden when the result state is shown.
            int normalIngridientCount = GamePlay.instance.GetComponentInChildren<GameStep_1>(true).GetScore(); //재료수
            bool subIngridientValid = GamePlay.instance.GetComponentInChildren<GameStep_2>(true).GetScore(); //꾸미기
            int steamingScore = GamePlay.instance.GetComponentInChildren<GameStep_4>(true).GetScore(); // 익힘정도
            int shapeIndex = GamePlay.instance.GetComponentInChildren<GameStep_3>(true).GetSongpyeonShapeIndex();


            /////////////디버그 출력용
            Debug.Log("정상 재료 갯수:" + normalIngridientCount);
            Debug.Log("정상 서브재료 유효 여부:" + subIngridientValid);
            Debug.Log("송편 익힘 정도:" + steamingScore);
            Debug.Log("선택된 송편모양:" + shapeIndex);

            string ingridientTag;
            int ingridientScore;

            // Exactly 3 gives 40 points and exactly 2 gives 20; any other count, above 3 or below
            // 2, gives 10.
            switch (normalIngridientCount)
            {
                case 3:
                    ingridientTag = "A1";
                    ingridientScore = 40;
                    break;
                case 2:
                    ingridientTag = "A2";
                    ingridientScore = 20;
                    break;
                default:
                    ingridientTag = "A3";
                    ingridientScore = 10;
                    break;
            }

            string subIngridientTag;
            int subIngridientScore;
            if (subIngridientValid)
            {
                subIngridientTag = "B1";
                subIngridientScore = 30;
            }
            else {
                subIngridientTag = "B2";
                subIngridientScore = 10;
            }


            string steamingTag;
            int steamingScoreResult;

            // Values up to 70 score 10 as C1, values above 70 up to 100 score 30 as C2, and values
            // above 100 score 10 as C3; for example, 85 gives C2.
            if (steamingScore <= 70)
            {
                steamingTag = "C1";
                steamingScoreResult = 10;
            }
            else if (steamingScore > 70 && steamingScore <= 100)
            {
                steamingTag = "C2";
                steamingScoreResult = 30;
            }
            else
            {
                steamingTag = "C3";
                steamingScoreResult = 10;
            }
            string message = GetCombinedMessage(ingridientTag, subIngridientTag, steamingTag);

            // The total ranges from 30 (A3, B2, and C1 or C3) to 100 (A1, B1, C2).
            int totalScore = ingridientScore + subIngridientScore + steamingScoreResult;

            if (message == null) { 
                message = "";
            }

            string temp = message;

            Debug.Log(temp);

            transform.Find("Text_FinalScore").GetComponent<TextMeshProUGUI>().text = totalScore.ToString("D2");
            transform.Find("Message/Text_FinalMessage").GetComponent<TextMeshProUGUI>().text = temp;
            // shapeIndex must be a valid index into finalSpriteList.
            finalImage.sprite = finalSpriteList[shapeIndex];
            finalImage.SetNativeSize();

        }
        

    }
}
