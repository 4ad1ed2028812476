/*
 * Re-raises the closeable UI manager's empty-close event as a popup-open request, and quits by
 * sending the Android app task to the background instead of finishing the activity. Dispose must
 * be called to detach from the manager's event.
 */
using System;

using UnityEngine;

public class CloseGameModel : IDisposable
{
    private readonly ICloseableUIManager closeableManager;

    public event Action OnPopupOpenRequested;

    public CloseGameModel(ICloseableUIManager closeableManager)
    {
        this.closeableManager = closeableManager;

        closeableManager.OnEmptyClose += RaiseOnPopupOpenRequested;
    }

    public void QuitGame()
    {
        var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call<bool>("moveTaskToBack", true);
    }

    private void RaiseOnPopupOpenRequested()
    {
        OnPopupOpenRequested?.Invoke();
    }

    public void Dispose()
    {
        closeableManager.OnEmptyClose -= RaiseOnPopupOpenRequested;
    }
}
