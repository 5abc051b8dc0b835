/*
 * A falling item that drops at a fixed speed each frame, removes itself once below the canvas
 * bottom, and scores for its controller when it hits the character.
 */
using UnityEngine;

public class Songpyeon : MonoBehaviour
{
    private float fallSpeed;
    private Transform characterTransform;
    private EatingPlay gameController;
    private RectTransform rectTransform;

    /// <summary>
    /// Must run right after instantiation, before the first Update, since Update reads the
    /// RectTransform cached here.
    /// </summary>
    public void Initialize(float speed, Transform character, EatingPlay controller)
    {
        fallSpeed = speed;
        characterTransform = character;
        gameController = controller;
        rectTransform = GetComponent<RectTransform>();
    }

    void Update()
    {
        rectTransform.anchoredPosition += Vector2.down * fallSpeed * Time.deltaTime;

        if (rectTransform.anchoredPosition.y < -gameController.canvasTransform.rect.height / 2f)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform == characterTransform)
        {
            gameController.IncreaseScore();
            Destroy(gameObject);
        }
    }
}
