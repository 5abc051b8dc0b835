using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SongpyeonMaking
{
  /// <summary>
  /// Steaming step. A slider fills over a fixed 10 seconds and is scored by how full it is when the
  /// player stops.
  /// </summary>
  public class GameStep_4 : MonoBehaviour
  {
    public UnityEngine.UI.Slider cookingProgressSlider; // 익는 정도 슬라이더
    public Animator fireAnimator; // 불 애니매이터
    public Animator songpyeonPotAnimator; // 모양 솥 애니매이터
    public Transform songpyeonPot; // 모양 솥

    public void OnClickNextStep()
    {
      GameManager.instance.OnClickGameOver();
    }

    // 익는 정도 초기화 및 게이밍 활성화
    public void Initialize()
    {
      Debug.Log("GameStep_4 초기화 송편 찌기");

      // Reads the shape index from GameStep_3 even when that view is inactive. Step 3 must have a
      // choice set, or the index stays -1.
      StartCoroutine(FillCookingProgressSlider());

      // 모양 솥 보여주기
      var songpyeonIndex = GamePlay.instance.GetComponentInChildren<GameStep_3>(true).GetSongpyeonShapeIndex();
      var selectedSongpyeon = songpyeonPot.GetChild(songpyeonIndex);

      foreach (Transform songpyeon in songpyeonPot)
      {
        songpyeon.gameObject.SetActive(songpyeon == selectedSongpyeon);
      }
    }

    private void OnDisable()
    {
      Debug.Log("GameStep_4 비활성화 송편 찌기 중지");
      // Leaving this view stops the timer, so a later entry starts again from zero.
      StopAllCoroutines();
    }

    // 제한 시간까지 익는 정도 슬라이더 채우기
    IEnumerator FillCookingProgressSlider()
    {
      float startTime = Time.realtimeSinceStartup;

      // 타임 어택임으로 현재 슬라이더의 1.5배로 최대 설정
      cookingProgressSlider.maxValue = 1.5f;
      cookingProgressSlider.value = 0;

      float elapsedTime = 0f;

      // 제한 시간동안
      while (elapsedTime < 10f)
      {
        // 시간에 따라 슬라이더 채우기
        cookingProgressSlider.value = (elapsedTime / 10f) * cookingProgressSlider.maxValue;
        elapsedTime += Time.deltaTime;

        // 코루틴 한 주기 쉬기
        yield return null;


        // The animation speeds follow the slider, so the fire and pot animations speed up as the
        // cake cooks.
        fireAnimator.SetFloat("speedMultiplier", cookingProgressSlider.value);
        songpyeonPotAnimator.SetFloat("speedMultiplier", cookingProgressSlider.value);
      }

      // 시간이 소진된 후 바 끝까지 채우기
      cookingProgressSlider.value = cookingProgressSlider.maxValue;
      Debug.Log(Time.realtimeSinceStartup - startTime);
    }

    // 중단해서 코루틴 종료
    public void OnClickStopCooking()
    {
      StopAllCoroutines();

      OnClickNextStep();
    }

    // 익는정도 슬라이더 value를 점수로 리턴
    public int GetScore()
    {
      return (int)(cookingProgressSlider.value * 100);
    }
  }
}
