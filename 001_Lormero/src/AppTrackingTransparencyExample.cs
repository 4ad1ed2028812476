/*
 * Unity component whose Start hook is empty, so attaching it does nothing.
 */
using UnityEngine;

public class AppTrackingTransparencyExample : MonoBehaviour
{
    void Start()
    {
    }
}
