/// <summary>
/// Popup shown over the black overlay; tapping the overlay closes it when EnableOverlayClose allows.
/// </summary>
public class OverlayedCloseableUI : CloseableUI
{
    protected virtual bool EnableOverlayClose => true;

    private BlackOverlayManager overlay;

    public virtual void Open()
    {
        Open(true);
    }

    public void Open(bool showOverlay)
    {
        gameObject.SetActive(true);

        // Like the closeable registration, the overlay needs a live session.
        if (showOverlay && overlay == null && GameSession.Current != null)
        {
            overlay = GameSession.Current.UIManager.OverlayManager;
            overlay.Show(this);
        }
    }

    public void HandleOverlayClick()
    {
        if (EnableOverlayClose)
        {
            Close();
        }
    }

    protected override void OnClosed()
    {
        HideOverlay();
        base.OnClosed();
    }

    protected override void OnDestroy()
    {
        HideOverlay();
        base.OnDestroy();
    }

    private void HideOverlay()
    {
        if (overlay != null)
        {
            overlay.Hide(this);
        }

        overlay = null;
    }
}
