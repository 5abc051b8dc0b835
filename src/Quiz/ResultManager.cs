/*
 * Shows the score at the end of a quiz and returns to the intro screen when closed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Quiz
{
    public class ResultManager : MonoBehaviour
    {
        public Text scoreText;
        public Text correctCountText;

        private QuizManager quizManager;

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void SetShow(int correctCount)
        {
            if (quizManager == null)
                quizManager = FindObjectOfType<QuizManager>();

            // Ten points per correct answer, so 7 correct shows 70.
            var score = correctCount * 10;
            scoreText.text = $"{score}";
            correctCountText.text = "총 "+correctCount+"개를 맞쳤어요!";
        }

        public void OnCloseButton()
        {
            // quizManager is looked up only in SetShow, so this relies on a result having been
            // shown first.
            quizManager.SetState(QuizManager.GameState.Intro);
        }
    }
}
