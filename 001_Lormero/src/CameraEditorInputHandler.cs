/*
 * Emulates two-finger touch input with mouse and keyboard: the left mouse button acts as finger 0,
 * and holding LeftShift acts as finger 1 and reports two touches. Phase queries dispatch on
 * fingerId to the matching button or key state, and any other fingerId throws.
 */
using System;
using UnityEngine;

public class CameraEditorInputHandler : ICameraInputHandler
{
    public int TouchCount
    {
        get
        {
            // Shift takes precedence, so holding it reports two touches even with the mouse button
            // up. A caller that needs both touches held for a pinch gets it only while both the
            // button and Shift are down, since finger 0 still maps to the button.
            if (Input.GetKey(KeyCode.LeftShift))
            {
                return 2;
            }
            if (Input.GetMouseButton(0))
            {
                return 1;
            }
            return 0;
        }
    }

    public Touch GetTouch(int touchId)
    {
        if (touchId == 0)
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                // With Shift held, finger 0 sits at the screen origin, so the pinch distance is
                // the mouse's distance from the bottom-left corner; a mouse at (300, 400) gives
                // 500 pixels.
                return new Touch
                {
                    fingerId = 0,
                    position = Vector3.zero,
                };
            }
            return new Touch
            {
                fingerId = 0,
                position = Input.mousePosition
            };
        }
        else
        {
            return new Touch
            {
                fingerId = 1,
                position = Input.mousePosition
            };
        }
    }


    public bool IsTouchStart(Touch touch)
    {
        if (touch.fingerId == 0)
        {
            return Input.GetMouseButtonDown(0);
        }
        if (touch.fingerId == 1)
        {
            return Input.GetKeyDown(KeyCode.LeftShift);
        }
        throw new InvalidOperationException($"touch id not handled. {touch.fingerId}");
    }

    public bool IsTouching(Touch touch)
    {
        if (touch.fingerId == 0)
        {
            return Input.GetMouseButton(0);
        }
        if (touch.fingerId == 1)
        {
            return Input.GetKey(KeyCode.LeftShift);
        }
        throw new InvalidOperationException($"touch id not handled. {touch.fingerId}");
    }

    public bool IsTouchEnd(Touch touch)
    {
        if (touch.fingerId == 0)
        {
            return Input.GetMouseButtonUp(0);
        }
        if (touch.fingerId == 1)
        {
            return Input.GetKeyUp(KeyCode.LeftShift);
        }
        throw new InvalidOperationException($"touch id not handled. {touch.fingerId}");
    }
}
