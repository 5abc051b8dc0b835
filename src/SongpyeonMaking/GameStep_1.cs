using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SongpyeonMaking
{
  /// <summary>
  /// Filling step. The player picks up to as many ingredients as there are slots under
  /// selectedIngredientParent. Each selection fills the next free slot in order.
  /// </summary>
  public class GameStep_1 : MonoBehaviour
  {
    public Transform ingredientButtonParent; // 전체 재료 버튼 리스트 화면
    public Transform selectedIngredientParent; // 선택한 재료 이미지 화면

    public List<IngredientResource> ingredientResourceList; // 재료 리소스 리스트
    private List<string> ingredientResources; // 전체 재료 리스트
    private List<string> cookedIngredients; // 선택된 재료 리스트

    [Serializable]
    public class IngredientResource
    {
      public string name;
      public Texture image;
      public Texture selectedImage;
    }

    public GameStep_1()
    {
      // 리스트 초기화
      ingredientResourceList = new List<IngredientResource>();

      ingredientResources = new List<string>
      {
      "강남콩",
      "고추장",
      "설탕",
      "치즈",
      "간장",
      "멸치",
      "대파",
      "볶은깨"
      };
    }

    // 재료 선택 끝
    public void OnClickNextStep()
    {
      // The number of selection slots sets how many picks are required, so adding or removing slot
      // objects changes the rule.
      if (cookedIngredients.Count < selectedIngredientParent.childCount)
      {
        GamePlay.instance.ShowAlert("재료를 3개 선택해 주세요.");
        return;
      }

      GamePlay.instance.OnClickNextStep();
    }

    // 재료선택화면 초기화 및 게이밍 활성화
    public void Initialize()
    {
      Debug.Log("GameStep_1 초기화 송편 재료선택");

      cookedIngredients = new List<string>();

      // 선택한 재료 이미지 리셋
      foreach (Transform ingredientImage in selectedIngredientParent)
      {
        ingredientImage.GetComponent<RawImage>().texture = null;
        ingredientImage.gameObject.SetActive(false);
      }

      // 버튼 생성 및 클릭 이벤트 추가
      for (int i = 0; i < ingredientButtonParent.childCount; i++)
      {
        var newButton = ingredientButtonParent.GetChild(i).gameObject;
        // Only buttons that have a matching resource entry get an image and a label. Extra buttons
        // keep whatever they already show but still get a listener.
        if (i < ingredientResources.Count)
        {
          // 버튼에 이미지와 텍스트 설정
          newButton.GetComponentInChildren<RawImage>().texture = ingredientResourceList[i].image;
          // The button label is what later identifies the ingredient, so it has to match the
          // resource name and the names checked in GetScore.
          newButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text = ingredientResourceList[i].name;

          // 선택 이미지 리셋
          newButton.transform.Find("Selected").gameObject.SetActive(false);
        }

        // Initialize runs every time the step is entered. Removing old listeners first stops one
        // click from firing several times.
        newButton.GetComponent<Button>().onClick.RemoveAllListeners();
        // 클릭 이벤트 리스너 추가
        newButton.GetComponent<Button>().onClick.AddListener(() =>
        {
          OnClickIngredient(newButton);
        });
      }
    }

    // 재료 토글 체크
    private void OnClickIngredient(GameObject ingredientButton)
    {

      GameManager.instance.PlaySound(GameManager.SoundType.Button);

      // Once every slot is filled, further clicks are ignored until the selection is cleared.
      if (cookedIngredients.Count >= selectedIngredientParent.childCount)
      {
        Debug.Log("재료 선택 초과");
        return;
      }

      // 버튼 선택 활성화
      foreach (Transform child in ingredientButtonParent)
      {
        child.transform.Find("Selected").gameObject.SetActive(child == ingredientButton.transform);
      }

      // 중복 재료 방지
      string selectedText = ingredientButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;
      if (cookedIngredients.Contains(selectedText))
      {
        Debug.Log("이미 선택된 재료입니다: " + selectedText);
        GamePlay.instance.ShowAlert("이미 선택한 재료예요.");
        return;
      }

      // 재료 이미지 할당
      var ingredientImage = selectedIngredientParent.GetChild(cookedIngredients.Count);

      // The image is looked up by the label text, so an unlisted label finds no resource entry.
      var category = ingredientResourceList.Find((x) =>
      {
        return x.name == selectedText;
      });

      ingredientImage.GetComponent<RawImage>().texture = category.selectedImage;
      ingredientImage.GetComponent<RawImage>().SetNativeSize();
      ingredientImage.gameObject.SetActive(true);


      cookedIngredients.Add(selectedText);
    }

    // 선택한 재료 초기화
    public void OnClickClearSelectedIngredient()
    {
      // 리스트 초기화
      cookedIngredients.Clear();

      // 선택된 재료 이미지 제거
      foreach (Transform ingredientImage in selectedIngredientParent)
      {
        ingredientImage.GetComponent<RawImage>().texture = null;
        ingredientImage.gameObject.SetActive(false);
      }

      // 토글버튼 Seleceted 리셋
      foreach (Transform ingredientButton in ingredientButtonParent)
      {
        ingredientButton.transform.Find("Selected").gameObject.SetActive(false);
      }

      GameManager.instance.PlaySound(GameManager.SoundType.Button);
    }

    // score는 3으로 잡고 선택한 재료가 적절한 재료인지 확인 후 점수 부여
    public int GetScore()
    {
      List<string> correctIngredients = new List<string>
      {
      "강낭콩",
      "설탕",
      "볶은 깨"
      };

      // 선택한 재료 중 적합한 재료 확인
      int score = 0;
      foreach (var cookedIngredient in cookedIngredients)
      {
        if (correctIngredients.Contains(cookedIngredient))
        {
          score++;
        }
      }

      return score;
    }
  }
}
