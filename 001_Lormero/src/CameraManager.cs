/*
 * Creates the draggable camera rig from a Resources prefab under the current game session object,
 * starts it with drag disabled, and moves the application's audio listener onto it. Initialize
 * must run before the other members, which dereference ActiveCamera.
 */
using System;
using UnityEngine;

public class CameraManager : IDisposable
{
    public CameraDrag ActiveCamera { get; private set; }

    private const string MAIN_CAMERA = "Cameras/MainCamera";


    public void Initialize()
    {
        ActiveCamera = UnityEngine.Object.Instantiate(Resources.Load<CameraDrag>(MAIN_CAMERA), GameSession.Current.gameObject.transform);
        DisableDrag();
        ApplicationSession.AudioListener.transform.SetParent(ActiveCamera.transform, false);
    }

    public void EnableDrag()
    {
        ActiveCamera.enabled = true;
    }

    public void DisableDrag()
    {
        ActiveCamera.enabled = false;
    }

    public void SetCameraBounds(CameraBoundsManager bounds)
    {
        ActiveCamera.SetBounds(bounds);
    }

    public void Dispose()
    {
        // The listener is detached before the rig is destroyed so that it is not destroyed along
        // with it.
        ApplicationSession.AudioListener.transform.SetParent(null);
        if (ActiveCamera != null)
        {
            UnityEngine.Object.Destroy(ActiveCamera.gameObject);
        }
    }
}
