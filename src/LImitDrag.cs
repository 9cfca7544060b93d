/*
 * Sets TouchControl's drag, tap and two-finger timestamps a quarter second ahead on click or drag,
 * and its pinch timestamp half a second ahead.
 */
using UnityEngine;

public class LImitDrag : MonoBehaviour {


    void OnClick()
    {
        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;

        // Hovering alone moves only the pinch time, not the other three.
        TouchControl.PinchTime = Time.time + 0.5f;
    }

    void OnDrag()
    {

        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;

        TouchControl.PinchTime = Time.time + 0.5f;
    }

    void OnHover()
    {
        TouchControl.PinchTime = Time.time + 0.5f;
    }

    /// <summary>
    /// Scroll events are received but change nothing.
    /// </summary>
    void OnScroll()
    {
    }
}
