/*
 * Drives the quiz screens. On start it reads every question from a CSV under the streaming assets
 * folder, then switches between the intro, quiz and result panels. Entering the quiz shuffles the
 * questions and hands up to ten of them to QuizPlay, which calls AddAnswer for each right answer.
 * Entering the result passes that count to ResultManager.
 */
using CsvHelper;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Quiz
{
    public class QuizManager : MonoBehaviour
    {
        public QuestionData[] questions; // 문제 데이터
        public enum GameState
        {
            Intro,
            Quiz,
            Result
        }
        public GameObject introPanel;
        public GameObject manualPanel;
        public QuizPlay quizPlay;
        public ResultManager resultPanel;
        public bool isTest = false;
        /// <summary>
        /// Upper bound on questions per round: with 25 loaded a round uses 10, and with 6 loaded it
        /// uses all 6.
        /// </summary>
        private int questionCount = 10;
        private int answerCount = 0;

        private GameState currentState;

        void Start()
        {
            LoadQuestionsFromCsv();
            SetState(GameState.Intro);
        }

        // Method to load questions from a CSV file
        private void LoadQuestionsFromCsv()
        {
            string filePath = Application.streamingAssetsPath + "/Quiz/QuizData.csv";

            // When the file is missing, questions keeps whatever it held before, such as values
            // set in the inspector.
            if (File.Exists(filePath))
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    var csvConfig = new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture)
                    {
                    };
                    // CsvHelper matches header names to QuestionData's property names, using the
                    // invariant culture. ToArray reads every row before the reader closes.
                    using (CsvReader csv = new CsvReader(reader, csvConfig))
                    {
                        QuestionData[] records = csv.GetRecords<QuestionData>().ToArray();
                        questions = records;
                    }
                }
            }
            else
            {
                Debug.LogWarning("CSV 파일을 찾을 수 없습니다: " + filePath);
            }
        }

        public void SetState(GameState newState)
        {
            // Every panel is hidden first, so only the one for the new state shows; the manual
            // panel is not touched here.
            introPanel.SetActive(false);
            quizPlay.gameObject.SetActive(false);
            resultPanel.gameObject.SetActive(false);
            currentState = newState;
            switch (currentState)
            {
                case GameState.Intro:
                    introPanel.SetActive(true);
                    break;
                case GameState.Quiz:
                    // The correct count restarts with each round, before QuizPlay shows the first
                    // question.
                    answerCount = 0;
                    var selectedQuestionArray = questions.ToList();
                    // Sorting on a fresh Random.value per item gives a new order each round, and
                    // GetRange then takes the first questionCount items of it.
                    selectedQuestionArray = selectedQuestionArray.OrderBy(x => Random.value).ToList();
                    quizPlay.QuizStart(selectedQuestionArray.GetRange(0, Mathf.Min(questionCount, selectedQuestionArray.Count)));
                    quizPlay.gameObject.SetActive(true);
                    break;
                case GameState.Result:
                    resultPanel.gameObject.SetActive(true);
                    resultPanel.SetShow(answerCount);
                    break;
            }
        }

        public void OnStartButton()
        {        
            SetState(GameState.Quiz);
        }

        public void ShowManual()
        {
            manualPanel.SetActive(true);
        }
        public void HideManual()
        {
            manualPanel.SetActive(false);
        }

        public void AddAnswer()
        {
            answerCount++;
        }

        public void ResetAnswer()
        {
            answerCount = 0;
        }
    }

    // JSON 파싱을 위한 헬퍼 클래스
    [System.Serializable]
    public class QuestionDataArray
    {
        public QuestionData[] questions;
    }

}
