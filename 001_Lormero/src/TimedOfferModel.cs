using UnityEngine.Purchasing;
using Lormero.Ads.Utils;

/// <summary>
/// Offer that comes with a badge model alongside a delay timer to dismiss
/// the badge with. The badge serves as a visual representation of the "offer"
/// </summary>
public abstract class TimedOfferModel : BaseOfferModel
{
    private readonly IOfferBadgeSettings settings;
    /// <summary>
    /// Starts true so a timed badge stays hidden until a popup has been shown.
    /// </summary>
    private bool waitingForPopupInteraction = true;

    /// <summary>
    /// A zero duration means the badge is not timed and may always show; otherwise it shows only
    /// after a popup and before the next interaction or dismissal.
    /// </summary>
    protected bool CanShowTimedBadge => settings.DisplayDuration == 0f || !waitingForPopupInteraction;

    protected TimedOfferModel(
        IConnectionVerifier connectionVerifier,
        IInitializableStoreListener storeListener,
        IOfferBadgeSettings settings)
        : base(connectionVerifier, storeListener)
    {
        this.settings = settings;
    }

    public override void DismissOffer()
    {
        base.DismissOffer();
        waitingForPopupInteraction = true;
    }

    public override void Interact()
    {
        base.Interact();
        waitingForPopupInteraction = true;
        // Only timed badges are hidden on interaction; untimed ones stay up.
        if (settings.DisplayDuration > 0f)
        {
            RaiseOnBadgeHide();
        }
    }

    protected override void InternalHandleShowPopup()
    {
        waitingForPopupInteraction = false;
    }
}
