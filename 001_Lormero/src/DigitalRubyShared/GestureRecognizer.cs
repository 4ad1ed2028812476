using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRubyShared
{
    /// <summary>
    /// The state of a gesture recognizer
    /// </summary>
    public enum GestureRecognizerState
    {
        /// <summary>
        /// Possible, meaning the gesture is waiting on something to occur
        /// </summary>
        Possible = 0x0001,

        /// <summary>
        /// Began, this is the same as the TouchPhase.Began
        /// </summary>
        Began = 0x0002,

        /// <summary>
        /// Executing, for continuous gestures (pan, pinch, ratation), this is the same as the TouchPhase.Moved
        /// </summary>
        Executing = 0x0004,

        /// <summary>
        /// Ended, this is the same as the TouchPhase.Ended
        /// </summary>
        Ended = 0x0008,

        /// <summary>
        /// EndPending, mean the gesture has not quite yet ended and further information is needed to determine ending or failing
        /// </summary>
        EndPending = 0x0010,

        /// <summary>
        /// Failed, based on the information and internal state of the recognizer, the gesture cannot continue
        /// </summary>
        Failed = 0x0020
    }

    /// <summary>
    /// Phase of a touch
    /// </summary>
    public enum TouchPhase
    {
        /// <summary>
        /// The gesture library's own touch phase, kept apart from UnityEngine.TouchPhase.
        /// </summary>
        Unknown,
        Began,
        Stationary,
        Moved,
        Ended,
        Cancelled
    }

    /// <summary>
    /// Gesture recognizer delegate
    /// Override the functions you want to be notified about events as opposed to checking status in the Update function
    /// </summary>
    public delegate void GestureRecognizerStateUpdatedDelegate(GestureRecognizer gesture);

    /// <summary>
    /// Override the functions you want to be notified about events as opposed to checking status in the Update function
    /// </summary>
    public delegate void GestureRecognizerUpdated(GestureRecognizer gesture, ICollection<GestureTouch> touches);
}
