/*
 * Shows the success or fail effect once a spot-the-difference round ends.
 */
using UnityEngine;

namespace SpotTheDifference
{
    public class GameOver : MonoBehaviour
    {
        public GameObject successEffectObject;
        public GameObject failEffectObject;
        internal void ShowResult()
        {
            successEffectObject.gameObject.SetActive(false);
            failEffectObject.gameObject.SetActive(false);

            // Both effects are hidden first. Only a cleared mission counts as success, so a
            // timeout or running out of energy shows the fail effect.
            if (GameManager.instance.gamePlay.IsMissionCleared())
            {
                successEffectObject.gameObject.SetActive(true);
            }
            else
            {
                failEffectObject.gameObject.SetActive(true);
            }
    }
}
}
