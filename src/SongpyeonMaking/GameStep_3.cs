using UnityEngine.UI;
using UnityEngine;

namespace SongpyeonMaking
{
  /// <summary>
  /// Shape step. It stores which shape button was chosen and shows the matching object in the pot.
  /// </summary>
  public class GameStep_3 : MonoBehaviour
  {
    public Transform songpyeonShapeButtonParent; // 송편 모양 버튼 리스트
    public Transform songpyeonPot; // 솥


    private int selectedSongpyeonShapeIndex; // 선택 송편 인덱스

    public void OnClickNextStep()
    {
      // -1 is the "nothing chosen" marker set in Initialize.
      if (selectedSongpyeonShapeIndex == -1)
      {
        GamePlay.instance.ShowAlert("송편 모양을 선택해 주세요.");
        return;
      }

      // This jumps straight to Step_4 by name instead of stepping forward by one.
      GamePlay.instance.SetState(PlayState.Step_4);
    }

    // 송편모양 선택 화면 초기화 및 게이밍 활성화
    public void Initialize()
    {
      Debug.Log("GameStep_3 초기화 송편 빚기");

      // 인덱스 초기화
      selectedSongpyeonShapeIndex = -1;

      // 버튼 생성 및 클릭 이벤트 추가
      int i = 0; // 버튼 인덱스
      foreach (Transform child in songpyeonShapeButtonParent)
      {
        // 선택 표시 리셋
        child.Find("SelectedSign").gameObject.SetActive(false);

        child.GetComponent<Button>().onClick.RemoveAllListeners();
        // 클릭 이벤트 리스너 추가
        child.GetComponent<Button>().onClick.AddListener(() =>
        {
          OnClickSongpyeonShape(child);
        });

        // Each button is renamed to its child index, which OnClickSongpyeonShape parses back.
        // Button order must therefore match the order of the pot's children.
        child.name = i.ToString();
        i++;
      }
    }

    // 송편 선택
    public void OnClickSongpyeonShape(Transform songpyeonShape)
    {
      // 버튼 선택 표시
      foreach (Transform child in songpyeonShapeButtonParent)
      {
        if (child == songpyeonShape)
        {
          child.GetComponent<Animator>().SetTrigger("Selected");
        }
        else
        {
          child.GetComponent<Animator>().SetTrigger("Idle");
        }
      }
      selectedSongpyeonShapeIndex = int.Parse(songpyeonShape.name);

      // 솥 보여주기
      var selectedSongpyeon = songpyeonPot.GetChild(selectedSongpyeonShapeIndex);
      foreach (Transform songpyeon in songpyeonPot)
      {
        songpyeon.gameObject.SetActive(songpyeon == selectedSongpyeon);
      }

    }

    // 송편 모양 인덱스 리턴
    public int GetSongpyeonShapeIndex()
    {
      return selectedSongpyeonShapeIndex;
    }
  }
}
