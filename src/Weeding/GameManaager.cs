/*
 * Runs the weeding scene as three panels: intro, play and result. setState hides all three, then
 * shows only the one for the new state. Entering Play also calls playPanel.StartGame, and entering
 * Result passes playPanel.GetTotalSuccessTime to resultPanel.SetShow. Each button handler only
 * picks a state. Every Awake overwrites instance.
 */
using UnityEngine;

namespace Weeding
{
  public class GameManaager : MonoBehaviour
  {
    public enum GameState
    {
      Intro = 0,
      Play,
      Result
    }

    public static GameManaager instance;

    public GameObject introPanel;
    public GamePlay playPanel;
    public ResultManager resultPanel;
    public GameObject manualPanel; // 조작 설명 패널

    private GameState state;


    // 씬 전체 관리
    private void Awake()
    {
      instance = this;
    }

    void Start()
    {
      // The manual panel starts hidden and is shown only by OnManualButton; setState never hides
      // it.
      manualPanel.gameObject.SetActive(false);

      // 인트로 시작
      setState(GameState.Intro);
    }

    // 게임 상태 관리
    public void setState(GameState _state)
    {
      state = _state;

      // 패널 리셋
      introPanel.SetActive(false);
      playPanel.gameObject.SetActive(false);
      resultPanel.gameObject.SetActive(false);

      switch (_state)
      {
        case GameState.Intro:
          // 인트로 시작
          introPanel.SetActive(true);
          break;

        case GameState.Play:
          // 인게임 시작
          playPanel.gameObject.SetActive(true);

          playPanel.StartGame();
          break;

        case GameState.Result:
          // 결과 보여줌
          resultPanel.gameObject.SetActive(true);

          resultPanel.SetShow(playPanel.GetTotalSuccessTime());
          break;
      }
    }

    // 조작법 시작
    public void OnManualButton()
    {
      manualPanel.gameObject.SetActive(true);
    }

    // 인게임 시작
    public void OnStartButton()
    {
      setState(GameState.Play);
    }

    // 인트로로 다시시작
    public void OnResetButton()
    {
      setState(GameState.Intro);
    }

    // 결과창 화면. 임시코드
    public void OnResultButton()
    {
      setState(GameState.Result);
    }
  }
}
