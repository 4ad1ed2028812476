/*
 * Grandstand seat with a position and rotation.
 */
using UnityEngine;

public interface IGrandstandSeat
{
    Vector3 Position { get; }
    Quaternion Rotation { get; }
}
