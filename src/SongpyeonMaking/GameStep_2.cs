using UnityEngine;
using UnityEngine.UI;

namespace SongpyeonMaking
{
  /// <summary>
  /// Dough step. The player chooses exactly one main ingredient and one sub ingredient. An empty
  /// string means nothing has been picked yet.
  /// </summary>
  public class GameStep_2 : MonoBehaviour
  {
    public Transform mainIngredientButtonParent; // 메인재료 버튼 리스트
    public Transform subIngredientButtonParent; // 부재료 버튼 리스트
    public Transform selectedIngredientParent; // 선택 재료 화면
    private string mainIngredient;
    private string subIngredient;

    // 재료 선택 종료 체크 및 데이터 저장
    public void OnClickNextStep()
    {
      // Both fields start empty in OnClickClearSelectedIngredient, which Initialize calls, so this
      // check applies on every entry to the step.
      if (mainIngredient == "" || subIngredient == "")
      {
        GamePlay.instance.ShowAlert("재료를 2개 선택해 주세요.");
        return;
      }

      GamePlay.instance.OnClickNextStep();
    }

    // 재료선택 화면 초기화 및 버튼 이벤트 설정
    public void Initialize()
    {
      Debug.Log("GameStep_2 초기화 송편 반죽 재료선택");

      // 선택한 재료 선택 화면 리셋
      OnClickClearSelectedIngredient();

      // 버튼 생성 및 클릭 이벤트 추가
      for (int i = 0; i < mainIngredientButtonParent.childCount; i++)
      {
        GameObject button = mainIngredientButtonParent.GetChild(i).gameObject;

        // toggle 리셋
        button.transform.Find("Selected").gameObject.SetActive(false);

        // Listeners are replaced rather than added, because Initialize runs again each time this
        // step is entered.
        button.GetComponent<Button>().onClick.RemoveAllListeners();
        // 클릭 이벤트 리스너 추가
        button.GetComponent<Button>().onClick.AddListener(() =>
        {
          OnClickMainIngredient(button);
        });
      }
      for (int i = 0; i < subIngredientButtonParent.childCount; i++)
      {
        GameObject button = subIngredientButtonParent.GetChild(i).gameObject;

        // toggle 리셋
        button.transform.Find("Selected").gameObject.SetActive(false);

        button.GetComponent<Button>().onClick.RemoveAllListeners();
        // 클릭 이벤트 리스너 추가
        button.GetComponent<Button>().onClick.AddListener(() =>
        {
          OnClickSubIngredient(button);
        });
      }
    }

    // 메인 재료 토글 설정
    private void OnClickMainIngredient(GameObject ingredientButton)
    {

      GameManager.instance.PlaySound(GameManager.SoundType.Button);

      string selectedIngredient = ingredientButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;

      // Contains is a substring test on the current choice. With nothing chosen yet, the field is
      // empty.
      if (mainIngredient.Contains(selectedIngredient))
      {
        Debug.Log("이미 선택된 재료입니다: " + selectedIngredient);
        GamePlay.instance.ShowAlert("이미 선택한 재료예요.");
        return;
      }

      // 이미 메인 재료 선택을 했을 경우 바로 리턴
      if (mainIngredient != "")
      {
        Debug.Log("메인 재료선택 중복");
        return;
      }


      // 부재료 선택 화면 리셋
      foreach (Transform child in subIngredientButtonParent)
      {
        child.transform.Find("Selected").gameObject.SetActive(false);
      }

      // 토글 리셋 및 현재 오브젝트 활성화
      foreach (Transform child in mainIngredientButtonParent)
      {
        child.transform.Find("Selected").gameObject.SetActive(child == ingredientButton.transform);
      }

      // 선택 재료 화면 이미지 적용
      var selectImage = selectedIngredientParent.Find("main");
      // The preview copies the texture from the button's "mainImage" child, so every button needs
      // a child with that name.
      selectImage.GetComponentInChildren<RawImage>().texture = ingredientButton.transform.Find("mainImage").GetComponent<RawImage>().texture;
      selectImage.GetComponentInChildren<RawImage>().SetNativeSize();
      selectImage.gameObject.SetActive(true);

      mainIngredient = selectedIngredient;
    }

    // 부 재료 토글 설정
    private void OnClickSubIngredient(GameObject ingredientButton)
    {

      GameManager.instance.PlaySound(GameManager.SoundType.Button);

      string selectedIngredient = ingredientButton.GetComponentInChildren<TMPro.TextMeshProUGUI>().text;

      if (subIngredient.Contains(selectedIngredient))
      {
        Debug.Log("이미 선택된 재료입니다: " + selectedIngredient);
        GamePlay.instance.ShowAlert("이미 선택한 재료예요.");
        return;
      }

      // 이미 부재료 선택을 했을 경우 바로 리턴
      if (subIngredient != "")
      {
        Debug.Log("부재료선택 중복");
        return;
      }

      // 메인 재료 선택 화면 리셋
      foreach (Transform mainButton in mainIngredientButtonParent)
      {
        mainButton.transform.Find("Selected").gameObject.SetActive(false);
      }

      // toggle 리셋 및 현재 오브젝트 활성화
      foreach (Transform child in subIngredientButtonParent)
      {
        child.transform.Find("Selected").gameObject.SetActive(child == ingredientButton.transform);
      }

      // 선택 재료 화면
      var selectImage = selectedIngredientParent.Find("sub");
      selectImage.GetComponentInChildren<RawImage>().texture = ingredientButton.transform.Find("mainImage").GetComponent<RawImage>().texture;
      selectImage.GetComponentInChildren<RawImage>().SetNativeSize();
      selectImage.gameObject.SetActive(true);

      subIngredient = selectedIngredient;
    }

    // 재료 선탹 초기화
    public void OnClickClearSelectedIngredient()
    {
      mainIngredient = "";
      subIngredient = "";

      // 재료 이미지 리셋
      foreach (Transform ingredientImage in selectedIngredientParent)
      {
        ingredientImage.GetComponentInChildren<RawImage>().texture = null;
        ingredientImage.gameObject.SetActive(false);
      }

      // toggle 리셋
      foreach (Transform ingredientButton in mainIngredientButtonParent)
      {
        ingredientButton.transform.Find("Selected").gameObject.SetActive(false);
      }
      foreach (Transform ingredientButton in subIngredientButtonParent)
      {
        ingredientButton.transform.Find("Selected").gameObject.SetActive(false);
      }
    }

    // 메인 재료와 부재료가 정답인지 확인
    public bool GetScore()
    {
      return mainIngredient == "멥쌀가루" && subIngredient == "물" ? true : false;
    }
  }
}
