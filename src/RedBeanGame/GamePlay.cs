using System.Collections.Generic;
using RedBean;
using UnityEngine;

namespace RedBeanGame
{
    /// <summary>
    /// Singleton that owns the step flow of the porridge game. It switches the step views and shows
    /// alerts.
    /// </summary>
    public class GamePlay : MonoBehaviour
    {
        public static GamePlay instance;

        public GameObject alertBox; // 경고창
        public List<GameObject> gameViews; // 단계별 화면들

        public PlayState gameState;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        public void StartGame()
        {
            Debug.Log("GamePlay 팥죽 게임 시작");
            SetState(PlayState.Step_1);
        }

        public void OnClickNextStep()
        {
            SetState(gameState + 1);
        }

        // 단계 화면 보여주기, 단계 스크립트가 있으면 Initialize 호출
        public void SetState(PlayState state)
        {
            gameState = state;

            alertBox.SetActive(false);

            var currentView = gameViews[(int)gameState];
            gameViews.ForEach(view => view.SetActive(view == currentView));

            // 1, 2단계 화면은 스크립트 없이 다음 버튼만 있다.
            currentView.SendMessage("Initialize", SendMessageOptions.DontRequireReceiver);

            Debug.Log("선택된 State : " + gameState);
        }

        public void ShowAlert(string message)
        {
            alertBox.SetActive(true);
            alertBox.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = message;
        }
    }
}
