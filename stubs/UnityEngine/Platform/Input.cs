// Stands in for the Unity engine: Input (headless: no touches or mouse buttons; a key is down only in the frame after Press), Touch, TouchPhase, KeyCode.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        LeftShift = 304
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static KeyCode pressedKey;
        private static int pressedFrame = -1;

        /// <summary>Holds the key down for the next frame only (the host's back command).</summary>
        public static void Press(KeyCode key)
        {
            pressedKey = key;
            pressedFrame = Time.frameCount + 1;
        }

        internal static void Reset() => pressedFrame = -1;

        public static int touchCount => 0;
        public static Vector3 mousePosition => Vector3.zero;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        public static bool GetKey(KeyCode key) => key == pressedKey && Time.frameCount == pressedFrame;
        public static bool GetKeyDown(KeyCode key) => GetKey(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
    }
}
