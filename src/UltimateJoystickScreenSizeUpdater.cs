using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UltimateJoystickScreenSizeUpdater : UIBehaviour
{
    //Updates positioning of joysticks, used for Canvas Auto Scaling
    protected override void OnRectTransformDimensionsChange()
    {
        //Call Positioning Method if Screen Rotation or Resolution Change
        if (gameObject != null && gameObject.activeInHierarchy) { StartCoroutine("YieldPositioning"); }
    }

    /// <summary>
    /// Started by string name, so renaming this method silently stops repositioning.
    /// </summary>
    private IEnumerator YieldPositioning()
    {
        // Deferring to frame end lets the canvas scaler finish resizing first, so joysticks read
        // final dimensions instead of stale ones.
        yield return new WaitForEndOfFrame();
        foreach (UltimateJoystick joystick in FindObjectsOfType(typeof(UltimateJoystick)))
        {
            joystick.UpdatePositioning();
        }
    }
}
