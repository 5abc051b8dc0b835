/*
 * Image button with normal, hover and pressed looks: each state swaps the sprite, resizes the
 * image to it and moves the label to a per-state y. Pointer events drive the changes, and
 * isPressed keeps the pressed look while the button is held, even if the pointer leaves or
 * re-enters.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UIButton : MonoBehaviour,
                         IPointerEnterHandler,
                         IPointerExitHandler,
                         IPointerDownHandler,
                         IPointerUpHandler
{
    [Header("Button Images")]
    [SerializeField] private Sprite normalSprite;
    [SerializeField] private Sprite hoverSprite;
    [SerializeField] private Sprite pressedSprite;

    [Header("Text Position")]
    [SerializeField] private float normalTextY = 4f;
    [SerializeField] private float hoverTextY = 8f;
    /// <summary>
    /// Left unset this is 0, so pressing drops the label from 4 or 8 down to 0.
    /// </summary>
    [SerializeField] private float pressedTextY;

    [Header("References")]
    [SerializeField] private TextMeshProUGUI buttonText;
    
    [Header("Button Event")]
    public UnityEvent onClick;

    private Image buttonImage;
    private bool isPressed = false;
    private Vector2 textOriginalPosition;

    void Awake()
    {
        buttonImage = GetComponent<Image>();

        if (buttonImage == null)
        {
            Debug.LogError("Image 컴포넌트가 없습니다!");
        }

        if (buttonText == null)
        {
            buttonText = GetComponentInChildren<TextMeshProUGUI>();
        }

        if (buttonText != null)
        {
            // Only the x of this saved position survives; every state overwrites y with its own
            // value.
            textOriginalPosition = buttonText.rectTransform.anchoredPosition;
        }
    }

    void OnEnable()
    {
        // Clears a press left over from being disabled mid-press, so the button does not come back
        // stuck in the pressed look. Awake has already run, so the image and text references are
        // set.
        isPressed = false;
        SetNormalState();
    }

    void Start()
    {
        SetNormalState();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!isPressed)
        {
            SetHoverState();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!isPressed)
        {
            SetNormalState();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
        SetPressedState();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;

        // A click counts only if the release lands inside the button's rectangle; the pointer is
        // then still over it, so the hover look follows.
        if (RectTransformUtility.RectangleContainsScreenPoint(
            buttonImage.rectTransform,
            eventData.position,
            eventData.pressEventCamera))
        {
            onClick?.Invoke();
            SetHoverState();
        }
        else
        {
            SetNormalState();
        }
    }

    void SetNormalState()
    {
        // A missing sprite for a state leaves the previous sprite in place while the label still
        // moves.
        if (buttonImage != null && normalSprite != null)
        {
            buttonImage.sprite = normalSprite;
            buttonImage.SetNativeSize();
        }

        if (buttonText != null)
        {
            Vector2 pos = textOriginalPosition;
            pos.y = normalTextY;
            buttonText.rectTransform.anchoredPosition = pos;
        }
    }

    void SetHoverState()
    {
        if (buttonImage != null && hoverSprite != null)
        {
            buttonImage.sprite = hoverSprite;
            buttonImage.SetNativeSize();
        }

        if (buttonText != null)
        {
            Vector2 pos = textOriginalPosition;
            pos.y = hoverTextY;
            buttonText.rectTransform.anchoredPosition = pos;
        }
    }

    void SetPressedState()
    {
        if (buttonImage != null && pressedSprite != null)
        {
            buttonImage.sprite = pressedSprite;
            buttonImage.SetNativeSize();
        }

        if (buttonText != null)
        {
            Vector2 pos = textOriginalPosition;
            pos.y = pressedTextY;
            buttonText.rectTransform.anchoredPosition = pos;
        }
    }
}
