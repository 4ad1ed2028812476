/*
 * Ties the review alert's enable and disable to the OverlayedCloseableUI on the same object.
 */
using PaperPlaneTools;
using UnityEngine;

public class AskForReviewPopupUI : AlertUnityUIAdapter
{
    private void OnEnable()
    {
        var closeable = GetComponent<OverlayedCloseableUI>();
        closeable.Open(false);
        closeable.CanClose = false;
    }
 
    private void OnDisable()
    {
        var closeable = GetComponent<OverlayedCloseableUI>();
        // Closing is locked on enable, so it is unlocked before Close.
        closeable.CanClose = true;
        closeable.CloseEverythingOnTop = false;
        closeable.Close();
    }
}
