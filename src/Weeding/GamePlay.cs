/*
 * Runs the three stages of the weeding game. StartGame resets everything to stage 1. SetupStage
 * shows currentStage × 10 progress icons, sets a 180-second timer and starts a coroutine that
 * places weeds at random, spaced-out positions. Each cut weed passed to OnCuttingWeed marks one
 * icon; when all are marked, the stage succeeds one second later, while the timer reaching zero
 * fails it. The result panel pauses Update, its Next button advances the stage, and after stage 3
 * control passes to GameManaager's Result state.
 */
using CsvHelper.Configuration.Attributes;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Weed;

namespace Weeding
{
    public class GamePlay : MonoBehaviour
    {
        public TextMeshProUGUI step;
        public GameObject countParent;
        int currentStage = 1;
        public Slider timeSlider;
        public TextMeshProUGUI timeText;
        public GameCharacter character;

        public GameObject weedPrefab;
        public Transform weedParent;
        public float spawnInterval = 1.0f;
        public PlayStepResult resultPanel;

        Image[] countImages;
        int currentCount;
        int activateCount;
        float timer;
        float spawnTimer;
        const int MAX_STAGE = 3;
        /// <summary>
        /// Holds the seconds taken across cleared stages only, since failed stages add nothing.
        /// </summary>
        float totalSuccessTime;
        public Sprite clearImage;
        public Sprite defaultImage;
        Vector2 initialCountPosition;
        void Start()
        {
            
        }
        public void StartGame()
        {
            // The icons are gathered once. GetComponentsInChildren also returns countParent's own
            // Image if it has one, and it includes inactive children so that icons hidden in a
            // previous stage are found.
            if(countImages == null || countImages.Length == 0)
            {   
                countImages = countParent.transform.GetComponentsInChildren<Image>(true);
                initialCountPosition = countParent.GetComponent<RectTransform>().anchoredPosition;
            }
            // The icon row's position is recorded on the first run and restored on every later
            // start.
            countParent.GetComponent<RectTransform>().anchoredPosition = initialCountPosition;
            character.ResetPosition();    
            resultPanel.gameObject.SetActive(false);
            currentStage = 1;
            totalSuccessTime = 0;
            SetupStage();
        }
        void ClearWeeds()
        {
            foreach (Transform child in weedParent)
            {
                Destroy(child.gameObject);
            }
        }
        void SetupStage()
        {
            ClearWeeds();

            currentCount = 0;
            timeSlider.value = 1.0f;
            timer = 180;
            SetTimeText();
            // Stage 3 needs 30 icons, so countParent must hold at least that many Images or this
            // loop goes out of range.
            activateCount = currentStage * 10;
            for(int i = 0; i < activateCount; i++)
            {
                countImages[i].gameObject.SetActive(true);
                countImages[i].sprite = defaultImage;
            }
            for(int i = activateCount; i < countImages.Length; i++)
            {
                countImages[i].gameObject.SetActive(false);
            }

            step.text = string.Format("{0}단계", currentStage);
            character.SetMoveable(true);
            spawnTimer = spawnInterval;
            // Stopping coroutines and pending Invokes keeps the previous stage's spawner and any
            // delayed success call from running into the new stage.
            StopAllCoroutines();
            CancelInvoke();
            StartCoroutine(SpawnWeedRoutine());
        }
        void SetTimeText()
        {
            int minutes = Mathf.FloorToInt(timer / 60);
            int seconds = Mathf.FloorToInt(timer % 60);
            timeText.text = $"{minutes:00} : {seconds:00}";
        }
        // Update is called once per frame
        void Update()
        {
            // While the manual or the result panel is open, the timer and input are frozen.
            if (GameManaager.instance.manualPanel.gameObject.activeSelf || resultPanel.gameObject.activeSelf)
                return;
            // Е№ЙіБз
            timer -= Time.deltaTime;
            // Clamping the timer at zero keeps the slider and the text from going negative.
            if(timer <= 0)
            {
                timer = 0;
                OnStepFailed();
            }
            // For example, 90 s remaining gives a slider value of 0.5.
            timeSlider.value = timer / 180.0f;
            SetTimeText();
            if(Input.GetKeyDown(KeyCode.Return))
            {
                // Pressing Return completes the current stage at once, using the same path as
                // cutting every weed.
                OnStepSucccessed();
            }
        }

        //АЌУЪ Рки­РЧ ЛіРЛ КЏАцЧиОпЧбДй.(cutРЯ ЖЇ)
        //Рки­ РЬЙЬСіИІ ТќБйЗЮ КЏАц
        public void OnCuttingWeed(GameObject weed)
        {
            // Only objects that are currently children of weedParent are handled; any others are
            // ignored.
            if (weed.transform.parent == weedParent)
            {
                weed.GetComponent<Weed.Weed>().OnCut();
                // The guard stops counting once the goal is reached, so extra cuts cannot index
                // past the active icons.
                if(currentCount < activateCount)
                {
                    countImages[currentCount].GetComponent<Animator>().SetTrigger("Clear");
                    countImages[currentCount].sprite = clearImage;
                    currentCount++;
                    if (currentCount >= activateCount)
                    {
                        
                        // Invoke looks the method up by its string name, so renaming
                        // OnStepSucccessed would silently stop stages from succeeding.
                        Invoke("OnStepSucccessed", 1);
                    }
                }
            }
        }
        IEnumerator SpawnWeedRoutine()
        {

            // The first wait uses whatever spawnInterval holds: the inspector value on the first
            // run, and after that the last random interval picked.
            yield return new WaitForSeconds(spawnInterval);
            while (timer > 0f)
            {
                RectTransform containerRectTransform = weedParent.GetComponent<RectTransform>();
                Vector3 randomPosition = Vector3.zero;
                bool positionFound = false;
                int maxAttempts = 100;
                // Up to 100 random points inside the container are tried. A point is rejected if
                // it lies within 150 units of any existing weed's anchored position.
                for (int attempt = 0; attempt < maxAttempts && !positionFound; attempt++)
                {
                    randomPosition = new Vector3(
                        Random.Range(-containerRectTransform.rect.width / 2, containerRectTransform.rect.width / 2),
                        Random.Range(-containerRectTransform.rect.height / 2, containerRectTransform.rect.height / 2),
                        0f
                    );
                    positionFound = true;

                    // БтСИ РкНФЕщАњ АХИЎ ШЎРЮ
                    foreach (Transform existingWeed in weedParent)
                    {
                        if (Vector3.Distance(existingWeed.GetComponent<RectTransform>().anchoredPosition, randomPosition) < 150f)
                        {
                            positionFound = false;
                            break;
                        }
                    }
                }
                // If no free spot is found, this tick places nothing and the routine waits for the
                // next interval.
                if (!positionFound)
                {
                    Debug.LogWarning("잡초를 놓을 수 있는 위치를 찾지 못했습니다.");
                }
                if (positionFound)
                {
                    // Instantiate treats the position as world space, which is why the anchored
                    // position is set again right after.
                    GameObject newWeed = Instantiate(weedPrefab, randomPosition, Quaternion.identity, weedParent);
                    RectTransform weedRectTransform = newWeed.GetComponent<RectTransform>();
                    // КЮИ№ РЇФЁИІ БтСиРИЗЮ ЛѕЗЮПю РЇФЁЗЮ РЬЕП
                    weedRectTransform.anchoredPosition = randomPosition;
                    newWeed.GetComponent<Weed.Weed>().StartLifeCycle();
                }
                //ДмАшКА РгРЧРЧ ЙќРЇ МГСЄ
                if (currentStage == 1)
                {
                    // Later stages spawn faster: 3–5 s between weeds in stage 1, 2–4 s in stage 2
                    // and 1–3 s in stage 3.
                    spawnInterval = Random.Range(3f, 5f);
                }
                else if(currentStage == 2)
                {
                    spawnInterval = Random.Range(2f, 4f);
                }
                else if(currentStage == 3)
                {
                    spawnInterval = Random.Range(1f, 3f);
                }

                yield return new WaitForSeconds(spawnInterval);
            }
        }

        void OnStepSucccessed()
        {
            character.SetMoveable(false);
            StopAllCoroutines();
            CancelInvoke();
            // Adds the time this stage took. For example, clearing with 130 s left adds 50.
            totalSuccessTime += 180 - timer;
            resultPanel.SetShow(currentStage, true);
        }
        void OnStepFailed()
        {
            character.SetMoveable(false);
            StopAllCoroutines();
            CancelInvoke();
            resultPanel.SetShow(currentStage, false);
        }
        void StartNextStage()
        {
            currentStage += 1;
            if (currentStage <= MAX_STAGE)
            {
                SetupStage();
            }
            else
            {
                // After the third stage the game moves to the result state instead of setting up
                // another stage.
                GameManaager.instance.setState(GameManaager.GameState.Result);
            }
        }
        public void OnNextStepButton()
        {
            resultPanel.gameObject.SetActive(false);
            StartNextStage();
        }
        public void OnHomeButton()
        {
            GameManaager.instance.setState(GameManaager.GameState.Intro);
        }
        public void OnRestartButton()
        {
            // A restart begins again at stage 1 and discards the accumulated success time.
            StartGame();
        }
        public float GetTotalSuccessTime()
        {
            return totalSuccessTime;
        }
    }

}
