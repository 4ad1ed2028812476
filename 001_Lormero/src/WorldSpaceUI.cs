/*
 * Sets the canvas camera to the session's active camera on wake, and copies that camera's rotation
 * each time the object is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(Canvas))]
public class WorldSpaceUI : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Canvas>().worldCamera = GameSession.Current.CameraManager.ActiveCamera.Camera;
    }

    private void OnEnable()
    {
        transform.eulerAngles = GameSession.Current.CameraManager.ActiveCamera.Camera.transform.eulerAngles;
    }
}
