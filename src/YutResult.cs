/*
 * Shows a random yut throw: it picks one of five outcomes, writes its name, and marks one, two,
 * three, all or none of the sticks with sprites[0] and the rest with sprites[1], each stick tilted
 * at random.
 */
using UnityEngine;
using UnityEngine.UI;

public class YutResult : MonoBehaviour
{
    public Sprite[] sprites;
    public Image[] Yuts;
    public Text resultText;
    private string[] results = { "도", "개", "걸", "윷", "모" };

    void Start()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // The int overload excludes the upper bound, so type is 0 to 4 and each outcome has a
        // one-in-five chance.
        int type = Random.Range(0, 5);

        if (type == 0)
        {
            resultText.text = "도";
            // One random stick gets sprites[0]; every other stick gets sprites[1].
            int index = Random.Range(0, Yuts.Length);
            for (int i = 0; i < Yuts.Length; i++)
            {
                Yuts[i].sprite = i == index ? sprites[0] : sprites[1];
                // The upper bound is exclusive, so the tilt is a whole number from -30 to 29
                // degrees about z.
                int rotate = Random.Range(-30, 30);
                Yuts[i].transform.localEulerAngles = new Vector3(0f, 0f, rotate);
            }
        }
        else if (type == 1)
        {
            resultText.text = "개";

            int index1 = Random.Range(0, Yuts.Length);
            int index2 = Random.Range(0, Yuts.Length);
            // Redraws until the second index differs, so exactly two sticks are marked; this needs
            // at least two sticks or the loop never ends.
            while (index1 == index2)
            {
                index2 = Random.Range(0, Yuts.Length);
            }

            for (int i = 0; i < Yuts.Length; i++)
            {
                Yuts[i].sprite = (i == index1 || i == index2) ? sprites[0] : sprites[1];
                int rotate = Random.Range(-30, 30);
                Yuts[i].transform.localEulerAngles = new Vector3(0f, 0f, rotate);
            }
        }
        else if (type == 2)
        {
            resultText.text = "걸";

            int index1 = Random.Range(0, Yuts.Length);
            int index2 = Random.Range(0, Yuts.Length);
            while (index2 == index1)
            {
                index2 = Random.Range(0, Yuts.Length);
            }
            int index3 = Random.Range(0, Yuts.Length);
            // Same redraw for a third distinct index, which needs at least three sticks.
            while (index3 == index1 || index3 == index2)
            {
                index3 = Random.Range(0, Yuts.Length);
            }

            for (int i = 0; i < Yuts.Length; i++)
            {
                Yuts[i].sprite = (i == index1 || i == index2 || i == index3) ? sprites[0] : sprites[1];
                int rotate = Random.Range(-30, 30);
                Yuts[i].transform.localEulerAngles = new Vector3(0f, 0f, rotate);
            }
        }
        else if (type == 3)
        {
            resultText.text = "윷";

            for (int i = 0; i < Yuts.Length; i++)
            {
                Yuts[i].sprite = sprites[0];
                int rotate = Random.Range(-30, 30);
                Yuts[i].transform.localEulerAngles = new Vector3(0f, 0f, rotate);
            }
        }
        else if (type == 4)
        {
            resultText.text = "모";

            for (int i = 0; i < Yuts.Length; i++)
            {
                // Every stick gets sprites[1], the opposite of the previous case.
                Yuts[i].sprite = sprites[1];
                int rotate = Random.Range(-30, 30);
                Yuts[i].transform.localEulerAngles = new Vector3(0f, 0f, rotate);
            }
        }
    }
}
