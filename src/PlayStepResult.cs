/*
 * Activates the result panel, writes the step number and outcome label, and shows the image and
 * button that match the outcome.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayStepResult : MonoBehaviour
{
    public TextMeshProUGUI stepText;
    public TextMeshProUGUI resultText;
    public Image[] resultImages;
    public GameObject[] buttons;
    public TextMeshProUGUI buttonText;

    void Start()
    {
    }

    public void SetShow(int step, bool isSuccess)
    {
        gameObject.SetActive(true);

        stepText.text = string.Format("{0}단계 ", step);
        resultText.text = isSuccess ? "성공!" : "실패!";

        // Index 0 is the success element and index 1 the failure one, so each array needs two
        // entries.
        resultImages[0].gameObject.SetActive(isSuccess);
        resultImages[1].gameObject.SetActive(!isSuccess);

        buttons[0].gameObject.SetActive(isSuccess);
        buttons[1].gameObject.SetActive(!isSuccess);

        buttonText.text = step == 3 ? "결과 보기" : "다음 단계로";
    }
}
