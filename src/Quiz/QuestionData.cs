/*
 * Holds one quiz question as read from a CSV row: the question, its correct answer, three wrong
 * answers, an explanation and a hint link. It can return the four choices in random order and
 * check a chosen text against the correct answer by exact match.
 */
namespace Quiz
{
    using UnityEngine;

    [System.Serializable]
    public class QuestionData
    {
        public string Id { get; set; }
        public string Category { get; set; }    // 주제
        public string Question { get; set; }    // 문제
        public string CorrectAnswer { get; set; }   // 정답
        public string WrongAnswer1 { get; set; } // 오답1
        public string WrongAnswer2 { get; set; } // 오답2
        public string WrongAnswer3 { get; set; } // 오답3
        public string Explanation { get; set; } // 해설
        public string Url { get; set; } // 힌트 URL

        // 정답 포함 랜덤한 보기 리스트 반환
        public string[] GetShuffledAnswers()
        {
            string[] answers = new string[] { CorrectAnswer, WrongAnswer1, WrongAnswer2, WrongAnswer3 };
            // 보기 리스트를 랜덤하게 섞기
            for (int i = answers.Length - 1; i > 0; i--)
            {
                // Fisher–Yates step: Range with int arguments excludes its upper bound, so i + 1
                // lets element i stay where it is; for i = 3 it picks from 0 to 3.
                int randomIndex = Random.Range(0, i + 1);
                string temp = answers[i];
                answers[i] = answers[randomIndex];
                answers[randomIndex] = temp;
            }
            return answers;
        }

        // 정답 판별
        public bool CheckAnswer(string selectedAnswer)
        {
            return selectedAnswer == CorrectAnswer;
        }
    }
}
