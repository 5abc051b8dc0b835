/*
 * Plays one spot-the-difference round. StartGame resets energy, score and the timer, then places
 * the next picture prefab from a stage order that is shuffled once at Awake. The picture reports
 * found spots and misclicks through two callbacks: a miss costs one energy icon, finding every
 * spot clears the mission, and running out of energy or time fails it. Each outcome blocks clicks,
 * waits a second, then tells GameManager to show the result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SpotTheDifference
{
    public class GamePlay : MonoBehaviour
    {
        /// <summary>
        /// Prefab variants of one stage; LoadStagePrefab picks one of them per round.
        /// </summary>
        [System.Serializable] // StageInstanceList 스테이지별 틀린그림쌍 프리팹 관리
        public class StageInstance
        {
        public List<PictureBox> prefabList;
        }

        public Transform pictureContainer;
        public Transform energyIcons;
        public Slider gameTimerSlider;
        public TextMeshProUGUI gameTimerText;
        private float remainingTime; // Remaining game time in seconds
        private int energyCount;
        private PictureBox currentPicture;
        public enum PlayState
        {
            Playing,
            MissionClear,
            MissionFail
        }
        PlayState gameState;     
        public List<StageInstance> stageInstanceList = new List<StageInstance>();
        private List<StageInstance> shuffledStageInstanceList;
        // Total duration of the game in seconds
        private float totalGameTime = -1; 
        private int currentStageIndex; // 현재 스테이지 인덱스
        private int selectedPrefabIndex = -1;
        private int lastPrefabIndex = -1;

        public TextMeshProUGUI currentScoreText;
        private int currentScore;

        private void Awake()
        {
            ShufflePrefabsStage();
        }

        private void ShufflePrefabsStage()
        {
            // Using a fresh Guid per item as the sort key gives a random stage order, which stays
            // fixed for the life of this component.
            shuffledStageInstanceList = stageInstanceList.OrderBy(x => System.Guid.NewGuid()).ToList();
        }


        internal bool IsMissionCleared() // is success game
        {
            return gameState == PlayState.MissionClear;
        }

        internal void StartGame()
        {
            gameState = PlayState.Playing;
            // Load Energy
            energyCount = energyIcons.childCount;
            // Energy starts at the number of icon children, so adding icons raises the number of
            // misses allowed.
            UpdateEnergyIcons(energyCount);

            currentScore = 0;

            // Load Time
            totalGameTime = GameManager.instance.stage_duration;
            if (totalGameTime <= 0)
            {
                // A missing or non-positive setting gives 120 seconds.
                totalGameTime = 120;
            }
            remainingTime = totalGameTime;
            // Coroutines from a previous round end when SetState deactivates this object, so only
            // this round's timer runs.
            StartCoroutine(GameTimer());
            LoadStagePrefab();
            StartCoroutine(ShowStageScore());
        }

        private IEnumerator ShowStageScore()
        {
            // The new picture's Start fills its spot list, so the reset count is shown a frame later.
            yield return null;
            UpdateScoreText(currentScore);
        }

        private void LoadStagePrefab()
        {
            // /// 동일 스테이지 함정 파일 로드 및 다음 스테이지 로드
            if (currentPicture != null) Destroy(currentPicture.gameObject); // 존재 하면 삭제
            selectedPrefabIndex = currentStageIndex; // 스테이지 목록
            // Stages advance in shuffled order and wrap around: with 3 stages, successive rounds
            // use 0, 1, 2, 0 and so on.
            currentStageIndex = (currentStageIndex + 1) % shuffledStageInstanceList.Count;

            // The variant counter is shared across stages. Starting from -1, it gives variant 0 in
            // the first round, then 1 modulo the next stage's prefab count, and so on.
            int nextIndex = (lastPrefabIndex+1) % (shuffledStageInstanceList[selectedPrefabIndex].prefabList.Count);
            lastPrefabIndex = nextIndex;
           Debug.Log($"LoadStagePrefab {currentStageIndex}  {lastPrefabIndex}");

            currentPicture = Instantiate(shuffledStageInstanceList[selectedPrefabIndex].prefabList[nextIndex], pictureContainer).GetComponent<PictureBox>();
            currentPicture.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            currentPicture.actionSuccess = OnClickSuccess;
            currentPicture.actionWrong = OnClickWrong;

            // Re-enables the clicks that DelayedGameOver turned off at the end of the previous
            // round.
            pictureContainer.GetComponent<CanvasGroup>().blocksRaycasts = true;
            Debug.Log($"선택된 Stage{selectedPrefabIndex} currentStageIndex{currentStageIndex}");
        }
        void UpdateScoreText(int score)
        {
            // Shows found versus total spots, such as 2/5; the total comes from the picture's
            // button list.
            currentScoreText.text = $"{score}/{currentPicture.sampleButtonList.Count}";
            currentScoreText.transform.parent.GetComponent<Animator>().SetTrigger("Shake");
        }
        private void UpdateEnergyIcons(int energyCount)
        {
            energyIcons.GetComponent<Animator>().SetTrigger("EnergyUpdate");
            for (int i = 0; i < energyIcons.childCount; ++i)
            {
                energyIcons.GetChild(i).Find("Active").gameObject.SetActive(i < energyCount);
            }
        }

        void OnClickWrong()
        {
            // Energy decrease
            energyCount--;
            UpdateEnergyIcons(energyCount);
            if(energyCount <= 0)
            {
				gameState = PlayState.MissionFail;
                // StopAllCoroutines also stops the timer, so a later timeout cannot replace this
                // result.
                StopAllCoroutines();
				StartCoroutine(DelayedGameOver());
            }
        }

        void OnClickSuccess(int remainSpotCount)
        {
            // The picture sends the number of remaining spots, so the score is total minus
            // remaining: 5 spots with 3 left gives 2.
            currentScore = currentPicture.sampleButtonList.Count - remainSpotCount;
            UpdateScoreText(currentScore);
            Debug.Log($"OnClickSuccess {currentScore}/{currentPicture.sampleButtonList.Count} {remainSpotCount}");
            if (remainSpotCount <= 0)
            {
                gameState = PlayState.MissionClear;
                StopAllCoroutines();
                StartCoroutine(DelayedGameOver());
            }
        }
        private IEnumerator DelayedGameOver()
        {
            // 다음 단계로 넘어가기 전에 대기
            pictureContainer.GetComponent<CanvasGroup>().blocksRaycasts = false;
            yield return new WaitForSeconds(1);
            GameManager.instance.OnClickGameOver();
        }

        IEnumerator GameTimer()
        {
            while (remainingTime > 0)
            {
                // Update remaining time
                remainingTime -= Time.deltaTime;

                // The slider shows the fraction of time left, falling from 1 toward 0.
                gameTimerSlider.value = remainingTime / totalGameTime;

                // Calculate minutes and seconds
                int minutes = (int)remainingTime / 60;
                // The int cast applies before the division, which gives whole minutes; seconds
                // round up, so 75.3 s left shows 01 : 16.
                int seconds = (int)(Mathf.Ceil(remainingTime % 60));

                gameTimerText.text = string.Format("남은 시간 {0:00} : {1:00}", minutes, seconds);

                yield return null; // Wait for the next frame
            }
            // 게임 종료 처리
            gameState = PlayState.MissionFail;
            // Running out of time is a fail; DelayedGameOver then blocks clicks and reports the
            // result after a second.
            StartCoroutine(DelayedGameOver());
        }


    }
}
