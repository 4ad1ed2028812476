/*
 * Plays one prestige animation view from the factory and reports when it completes. Running is
 * true from PlayPrestigeAnimation until the view calls back.
 */
using System;

public class PrestigeAnimationManager
{
    public bool Running => activeAnimation != null;
    public event Action OnPrestigeAnimationComplete;

    private PrestigeAnimationView activeAnimation;

    public void PlayPrestigeAnimation(CameraDrag mainCamera, FullscreenRaycastBlocker raycastBlocker)
    {
        // Calling this again while an animation runs replaces the tracked view.
        this.activeAnimation = PrestigeAnimationViewFactory.Create();
        this.activeAnimation.Play(mainCamera, OnAnimationComplete, raycastBlocker);
    }

    private void OnAnimationComplete()
    {
        // Cleared before the event fires, so handlers already see Running as false.
        this.activeAnimation = null;
        this.OnPrestigeAnimationComplete?.Invoke();
    }
}
