// Replacement for the third-party on-screen joystick, with only the member that the screen-size
// updater calls: it places and sizes the joystick from the current screen size.
using UnityEngine;

public class UltimateJoystick : MonoBehaviour
{
    /// <summary>The joystick's side as a share of the screen's shorter side.</summary>
    public float joystickSize = 0.2f;
    /// <summary>The joystick's centre from the screen's lower-left corner, as shares of the screen's width and height.</summary>
    public Vector2 screenPosition = new Vector2(0.15f, 0.25f);

    public void UpdatePositioning()
    {
        var rect = GetComponent<RectTransform>();
        float side = Mathf.Min(Screen.width, Screen.height) * joystickSize;
        rect.sizeDelta = new Vector2(side, side);
        rect.anchoredPosition = new Vector2((screenPosition.x - 0.5f) * Screen.width, (screenPosition.y - 0.5f) * Screen.height);
    }
}
