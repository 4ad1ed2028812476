/*
 * Seat marker giving the world position and rotation of its GameObject.
 */
using UnityEngine;

public class GrandstandSeat : MonoBehaviour, IGrandstandSeat
{
    public Vector3 Position => transform.position;
    public Quaternion Rotation => transform.rotation;
}
