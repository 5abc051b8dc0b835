/*
 * Switches the game between its step screens. StartGame and OnClickNextStep both go through
 * SetState, which hides the alert and shows only the view whose list position equals the PlayState
 * value. It then asks that view to run its Initialize method and marks the matching indicator
 * child. Step screens reach ShowAlert through the static instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SongpyeonMaking
{
  public class GamePlay : MonoBehaviour
  {
    public static GamePlay instance; // 싱글톤 업

    public GameObject gameIndicator; // 게임 시작 지표
    public GameObject alertBox; // 경고창
    public List<GameObject> gameViews; // 게임 상태별 화면들

    public PlayState gameState; // UI 상태

    // 인스턴스
    private void Awake()
    {
      if (instance == null)
      {
        instance = this;
      }
    }

    public void StartGame()
    {
      Debug.Log("GamePlay 게임 시작");
      SetState(PlayState.Step_1);
    }

    public void OnClickNextStep()
    {
      // Moves to the next enum value, which must still have a matching entry in gameViews, because
      // SetState indexes the list with it.
      SetState(gameState + 1);
    }

    // UI 보여주기 & 게임 규칙 시작
    public void SetState(PlayState state)
    {
      gameState = state;

      alertBox.SetActive(false);

      var currentView = gameViews[(int)gameState];

      gameViews.ForEach(view =>
      {
        view.SetActive(view == currentView);
      });

      currentView.SendMessage("Initialize");

      SetGameIndicator(gameState);


      Debug.Log("선택된 State : " + gameState);
    }

    // indicator 위치
    public void SetGameIndicator(PlayState state)
    {
      int index = (int)state;

      gameIndicator.SetActive(true);

      foreach (Transform child in gameIndicator.transform)
      {
        if (child.gameObject != gameIndicator.transform.GetChild(index).gameObject)
        {
          child.Find("Active").gameObject.SetActive(false);
        }
        else
        {
          child.Find("Active").gameObject.SetActive(true);
        }
      }
    }

    public void ShowAlert(string message)
    {
      alertBox.SetActive(true);
      alertBox.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = message;
    }
  }
}
