/*
 * Touch input source for the camera: touch count, lookup by id and phase checks.
 */
using UnityEngine;

public interface ICameraInputHandler
{
    int TouchCount { get; }
    Touch GetTouch(int touchId);
    bool IsTouchStart(Touch touch);
    bool IsTouching(Touch touch);
    bool IsTouchEnd(Touch touch);
}
