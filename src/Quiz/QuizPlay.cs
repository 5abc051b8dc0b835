using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Quiz
{
    /// <summary>
    /// Shows one question at a time with four shuffled choices, then a right or wrong panel with
    /// the explanation.
    /// </summary>
    public class QuizPlay : MonoBehaviour
    {

        public TextMeshProUGUI questionNo; // 문제 번호
        public TextMeshProUGUI questionText; // 문제 텍스트
        public UIButton[] answerItems; // 보기 버튼들

        public GameObject resultPanel; // 정오 확인 패널
        public TextMeshProUGUI resultText; // 정답 텍스트
        public TextMeshProUGUI resultDescription; // 해설
        // 0:정답, 1:오답
        public GameObject[] resultImage; // 정오 이미지

        private QuizManager quizManager;

        private List<QuestionData> questions; // 문제 보관 
        private int currentQuestionIndex = 0; // 현재 문제 인덱스

        // Start is called before the first frame update
        void Start()
        {
        }


        public void QuizStart(List<QuestionData> questionList) 
        {
            if(quizManager == null)
                quizManager = FindObjectOfType<QuizManager>();

            questions = questionList;
            currentQuestionIndex = 0;

            // 보기 버튼에 함수 할당
            for (int i = 0; i < answerItems.Length; i++)
            {
                var index = i;
                // Cleared first: QuizStart runs on every start, and a listener left from the last
                // round would check one click twice.
                answerItems[index].onClick.RemoveAllListeners();
                // Each button passes whatever text it shows when clicked, so answers are matched
                // by text, not by position.
                answerItems[index].onClick.AddListener(() => CheckAnswer(answerItems[index].GetComponentInChildren<TextMeshProUGUI>().text));
            }

            OnStart();
        }

        private void OnStart()
        {
            currentQuestionIndex = 0;
            UpdateQuestionUI(questions[currentQuestionIndex]);
        }

        private void CheckAnswer(string selectedAnswerText)
        {
            if (questions[currentQuestionIndex].CheckAnswer(selectedAnswerText))
            {
                // 정오 패널 출력
                ShowResult(true);
            }
            else
            {
                // 정오 패널 출력
                ShowResult(false);
            }
        }


        // QuestionData를 입력으로 받아 UI에 문제와 보기를 표시하는 함수
        public void UpdateQuestionUI(QuestionData question)
        {
            resultPanel.SetActive(false);
            // 문제 텍스트 설정
            questionText.text = question.Question;
            // Test mode appends the correct answer to the question text.
            if (quizManager.isTest)
            {
                questionText.text += $"({question.CorrectAnswer})"; // 정답 표시
            }

            // 보기 i 버튼 활성화 및 텍스트 설정
            var shuffledAnswer = question.GetShuffledAnswers();
            for (int i = 0; i < answerItems.Length; i++)
            {
                // Assumes at most four answer buttons, because the shuffled array always has four
                // entries.
                answerItems[i].GetComponentInChildren<TextMeshProUGUI>().text = shuffledAnswer[i];
            }

            questionNo.text = (currentQuestionIndex + 1).ToString();
        }

        public void ShowResult(bool result)
        {
            resultPanel.SetActive(true);
            string resultMessage;
            if (result == true)
            {
                resultMessage = "정답!";
                // The score grows only when the result panel is shown for a correct answer.
                quizManager.AddAnswer(); // 정답 개수 추가
            }
            else
            {
                resultMessage = $"정답은 {questions[currentQuestionIndex].CorrectAnswer}!";
            }
            resultText.text = resultMessage;

            resultDescription.text = questions[currentQuestionIndex].Explanation;

            resultImage[0].SetActive(result);
            resultImage[1].SetActive(!result);
        }

        public void HideResult()
        {
            resultPanel.SetActive(false);
        }

        // 다음 문제로 넘어가는 함수
        public void  OnNextButton()
        {
            resultPanel.SetActive(false);
            currentQuestionIndex++;

            // Past the last question the quiz moves to the result state.
            if (currentQuestionIndex < questions.Count)
            {
                UpdateQuestionUI(questions[currentQuestionIndex]);
            }
            else
            {
                // 퀴즈 완료
                HideResult();
                quizManager.SetState(QuizManager.GameState.Result);

            }
        }

        public void OnRestartButton()
        {
            quizManager.ResetAnswer();
            OnStart();
        }

        // 설명서 열기
        public void OnManualButton()
        {
            quizManager.manualPanel.SetActive(true);
        }

        // 힌트 URI 열기
        public void OnHintButton()
        {
            Debug.Log("힌트버튼");
            // Only an empty string is skipped here.
            if (questions[currentQuestionIndex].Url != "")
            {
                Application.OpenURL(questions[currentQuestionIndex].Url);
            }
        }

    }
}
