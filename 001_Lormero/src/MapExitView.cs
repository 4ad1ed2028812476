/*
 * Marks an exit point on the map and exposes its world position.
 */
using UnityEngine;

public class MapExitView : MonoBehaviour
{
    public Vector3 Position => transform.position;
}
