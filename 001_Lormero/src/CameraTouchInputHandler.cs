/*
 * Adapts Unity's touch input to the camera handler interface, classifying each touch by its phase.
 */
using UnityEngine;

public class CameraTouchInputHandler : ICameraInputHandler
{
    public int TouchCount => Input.touchCount;

    public Touch GetTouch(int touchId)
    {
        if (Input.touchCount > 0)
        {
            return Input.GetTouch(touchId);
        }
        // With no touches, returns a Canceled placeholder so callers see an ended touch instead of
        // an exception.
        return invalidTouch;
    }

    public bool IsTouchStart(Touch touch)
    {
        return touch.phase == TouchPhase.Began;
    }

    public bool IsTouching(Touch touch)
    {
        // Began also counts as touching.
        return touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary;
    }

    public bool IsTouchEnd(Touch touch)
    {
        return touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
    }

    private static readonly Touch invalidTouch = new Touch { phase = TouchPhase.Canceled };
}
