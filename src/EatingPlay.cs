/*
 * Runs a timed catching round: a 3-2-1 countdown, then items spawned at random points along the
 * canvas top while the player steers the character sideways. The gameStarted flag gates input, the
 * timer and the spawn loop, and spawned items call IncreaseScore when they touch the character.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EatingPlay : MonoBehaviour
{
    public float spawnInterval = 1f;
    public float fallSpeed = 20f;
    public Text timeText;
    public Text scoreText;
    public Text countdownText;
    public Animator characterAnimator;
    public GameObject songpyeonUIPrefab;
    public RectTransform canvasTransform;

    private int score;
    private float playTime;
    private bool gameStarted = false;

    void Start()
    {
        StartGame();
    }

    public void StartGame()
    {
        playTime = 60f;
        scoreText.text = "점수 : 0";

        // Once time runs out gameStarted is false again, so a later call resets the clock to 60
        // and starts a fresh countdown.
        if (!gameStarted)
        {
            StartCoroutine(StartGameCountdown());
        }
    }

    IEnumerator StartGameCountdown()
    {
        for (int countdown = 3; countdown > 0; countdown--)
        {
            countdownText.text = countdown.ToString();
            yield return new WaitForSeconds(1f);
        }

        countdownText.text = "Start!";
        yield return new WaitForSeconds(1f);

        countdownText.text = "";
        // Input, timer and spawning begin about four seconds after StartGame: three one-second
        // numbers plus one second of start text.
        gameStarted = true;

        if (characterAnimator != null)
        {
            characterAnimator.SetTrigger("StartGame");
        }

        StartCoroutine(SpawnSongpyeon());
    }

    IEnumerator SpawnSongpyeon()
    {
        while (gameStarted)
        {
            // x spans minus to plus half the canvas width; y sits 10 units above half the height,
            // e.g. 550 for a 1080-high canvas.
            float randomX = UnityEngine.Random.Range(-canvasTransform.rect.width / 2f, canvasTransform.rect.width / 2f);
            float canvasTopY = canvasTransform.rect.height / 2f + 10f;

            Vector2 spawnPosition = new Vector2(randomX, canvasTopY);

            GameObject songpyeonObj = Instantiate(songpyeonUIPrefab, canvasTransform);
            songpyeonObj.GetComponent<RectTransform>().anchoredPosition = spawnPosition;
            songpyeonObj.GetComponent<Songpyeon>().Initialize(fallSpeed, characterAnimator.transform, this);

            yield return new WaitForSeconds(spawnInterval);
        }
    }

    void Update()
    {
        if (!gameStarted) return;

        float move = Input.GetAxis("Horizontal");

        if (move != 0)
        {
            Debug.Log("방향키 눌림: " + move);
        }

        if (characterAnimator != null)
        {
            Vector2 pos = characterAnimator.GetComponent<RectTransform>().anchoredPosition;
            // The axis runs from -1 to 1 at 200 units per second, so full input over a 0.016 s
            // frame shifts the character 3.2 units.
            pos.x += move * Time.deltaTime * 200f;
            characterAnimator.GetComponent<RectTransform>().anchoredPosition = pos;
        }

        playTime -= Time.deltaTime;
        // At zero the round ends: the time stays at 00:00 and spawning stops.
        if (playTime <= 0f)
        {
            playTime = 0f;
            gameStarted = false;
        }

        // With 59.5 s left this gives 0 minutes and 59 seconds, shown as 00:59.
        int minutes = Mathf.FloorToInt(playTime / 60f);
        int seconds = Mathf.FloorToInt(playTime % 60f);

        timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void IncreaseScore()
    {
        score += 1;
        scoreText.text = "점수 : " + score.ToString();
    }
}
