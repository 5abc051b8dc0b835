/*
 * Runs the step where a saealsim shape is picked for the red bean soup. Initialize numbers the
 * shape buttons and clears the bowl. Each click highlights one shape and copies its image into
 * every bowl slot. The next-step button moves on only once a shape is chosen, and GetSaealsimIndex
 * turns the chosen button's name back into its position.
 */
using System.Collections.Generic;
using RedBean;
using UnityEngine;
using UnityEngine.UI;

namespace RedBeanGame
{
    public class GameStep_3 : MonoBehaviour
    {
        [System.Serializable]
        public class SaealsimResource
        {
            public string name;
            public Texture image;
        }

        public List<SaealsimResource> saealsimResources;
        public Transform selectedSaealsimParent; // 선택된 새알심 부모 오브젝트
        public Transform redBeanSoupBowl; // 팥죽 그릇
        private string selectedSaealsimName; // 선택된 새알심

        public void OnClickNextStep()
        {
            RedBeanGameManager.instance.PlaySound(RedBeanGameManager.SoundType.Button);

            // Initialize sets the name to empty, so empty means no shape has been clicked yet; in
            // that case an alert shows and the step stays.
            if (selectedSaealsimName == "")
            {   
                GamePlay.instance.ShowAlert("새알심 모양을 선택해주세요.");
                return;
            }
            GamePlay.instance.SetState(PlayState.Step_4);
        }

        public void Initialize()
        {
            Debug.Log("GameStep_3 초기화 팥죽 새알심 넣기");
            selectedSaealsimName = "";

            // selectedSaealsimParent 초기화
            int index = 0;
            foreach (Transform child in selectedSaealsimParent)
            {
                // Each button is renamed to its child order (0, 1, 2 and so on), which
                // GetSaealsimIndex parses later.
                child.name = index.ToString();
                child.Find("Mask/Selected").gameObject.SetActive(false);
                // Listeners are cleared before adding, so a repeated Initialize does not stack
                // handlers on one button.
                child.GetComponent<Button>().onClick.RemoveAllListeners();
                child.GetComponent<Button>().onClick.AddListener(()=>OnClickSaealsim(child));
                index++;
            }

            // 팥죽 그릇 초기화
            foreach (Transform child in redBeanSoupBowl)
            {
                child.gameObject.SetActive(false);
            }
        }

        public void OnClickSaealsim(Transform saealsim)
        {
            foreach (Transform child in selectedSaealsimParent)
            {
                child.Find("Mask/Selected").gameObject.SetActive(child == saealsim);
            }

            // The highlight loop above runs before this check, so the highlight is refreshed even
            // on a repeat click.
            if (selectedSaealsimName == saealsim.name)
            {
                Debug.Log("이미 선택된 새알심입니다.");
                return;
            }

            selectedSaealsimName = saealsim.name;
            foreach (Transform child in redBeanSoupBowl)
            {
                child.gameObject.SetActive(true);
                child.GetComponentInChildren<RawImage>().texture = saealsim.GetComponentInChildren<RawImage>().texture;
            }
        }

        public int GetSaealsimIndex()
        {
            // Valid only after a selection, when the name is a child index such as "2"; on the
            // empty value set by Initialize, int.Parse throws.
            return int.Parse(selectedSaealsimName);
        }
    }
}
