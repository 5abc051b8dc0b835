/*
 * Copies the play panel's result label texts and a description onto the result screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace YutDivination
{
    public class ResultManager : MonoBehaviour
    {
        public Text[] resultTexts;
        public Text descriptionText;
        void Start()
        {

        }

        public void SetData(Text[] results,string resultDescription) {
            // Loops over this panel's own labels, so results needs at least as many entries.
            for (int i = 0; i < resultTexts.Length; i++) {
                resultTexts[i].text = results[i].text;
            }
            descriptionText.text = resultDescription;
        }
        
    }
}
