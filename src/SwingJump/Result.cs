/*
 * Writes a stage number and a distance into the result screen's two text fields.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SwingJump
{
    public class Result : MonoBehaviour
    {
        public Text stepText;
        public Text distanceText;

        void Start() {
        
        }

        /// <summary>
        /// For step 3 and distance 12, the fields read "Stage 3" and a sentence beginning "12m".
        /// </summary>
        public void SetResult(int step, int distance) {
            stepText.text = "Stage " + step.ToString();
            distanceText.text = distance.ToString() + "m만큼 신발을 날렸어요!";
        }

        // Update is called once per frame
        void Update() {
        
        }
    }

}
