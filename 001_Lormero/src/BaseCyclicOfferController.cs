/// <summary>
/// Connects a cyclic offer model to a badge and a popup that are created only when first used. An
/// available offer shows the badge, and a badge click calls the model's Interact. The model's
/// interact event then opens the popup. Accepting or dismissing in the popup goes back to the model
/// as AcceptOffer or DeclineOffer. Initialize must be called to subscribe to the model, and nothing
/// reacts before it. When the offer ends, the badge hides and any open popup closes. Model disposal
/// unsubscribes everything and disposes whichever views were created.
/// </summary>
public abstract class BaseCyclicOfferController
{
    protected readonly ISoundEffectsModel audioModel;

    protected readonly ICyclicOfferModel model;
    protected readonly ILazy<AdPlacementBadgeUIView> badgeView;
    protected readonly ILazy<IBaseCyclicOfferPopupUIView> popupView;

    protected BaseCyclicOfferController(
        ILazy<AdPlacementBadgeUIView> badgeView,
        ILazy<IBaseCyclicOfferPopupUIView> popupView,
        ICyclicOfferModel model,
        ISoundEffectsModel audioModel)
    {
        this.model = model;
        this.badgeView = badgeView;
        this.popupView = popupView;
        this.audioModel = audioModel;
    }

    /// <summary>
    /// Subclasses fill the popup here; it runs on every open, before listeners are attached and
    /// before Open, so the content reflects the model at that moment.
    /// </summary>
    protected abstract void SetupPopup();

    public void Initialize()
    {
        AddModelListeners();
    }

    private void EnablePopup()
    {
        SetupPopup();
        AddPopupViewListeners();

        popupView.Value.Open();
        audioModel.PlayPopup();
    }

    protected virtual void DisablePopup(ICloseable _)
    {
        RemovePopupViewListeners();

        audioModel.PlayPopup();
    }

    private void OnEventTrigger()
    {
        // The click handler is attached only on the call that first creates the badge view, so
        // showing the badge for later offers does not attach it twice.
        if (!badgeView.IsValueCreated)
        {
            AddBadgeViewListeners();
        }

        badgeView.Value.Show();
    }

    protected virtual void OnEventDismiss()
    {
        if (badgeView.IsValueCreated)
        {
            badgeView.Value.Hide();
        }

        // IsValueCreated is checked first so that ending an offer never creates a popup only to
        // close it.
        if (popupView.IsValueCreated && popupView.Value.IsOpen)
        {
            popupView.Value.Close();
        }
    }

    protected virtual void AddModelListeners()
    {
        model.OnDisposed += OnModelDisposed;
        model.OnOfferAvailable += OnEventTrigger;
        model.OnOfferEnd += OnEventDismiss;
        model.OnInteract += EnablePopup;
    }

    protected virtual void RemoveModelListeners()
    {
        model.OnDisposed -= OnModelDisposed;
        model.OnOfferAvailable -= OnEventTrigger;
        model.OnOfferEnd -= OnEventDismiss;
        model.OnInteract -= EnablePopup;
    }

    protected virtual void AddPopupViewListeners()
    {
        // Removing first keeps each handler attached once even when the popup is opened several
        // times.
        RemovePopupViewListeners();

        popupView.Value.OnOfferAccept += model.AcceptOffer;
        popupView.Value.OnOfferDismiss += model.DeclineOffer;
        // Closing the popup runs DisablePopup, which detaches these handlers again until the next
        // open.
        popupView.Value.OnClose += DisablePopup;
    }

    protected virtual void RemovePopupViewListeners()
    {
        if (popupView.IsValueCreated)
        {
            popupView.Value.OnOfferAccept -= model.AcceptOffer;
            popupView.Value.OnOfferDismiss -= model.DeclineOffer;
            popupView.Value.OnClose -= DisablePopup;
        }
    }

    private void AddBadgeViewListeners()
    {
        badgeView.Value.OnClick += HandleBadgeClick;
    }

    private void RemoveBadgeViewListeners()
    {
        if (badgeView.IsValueCreated)
        {
            badgeView.Value.OnClick -= HandleBadgeClick;
        }
    }

    private void HandleBadgeClick()
    {
        model.Interact();
    }

    protected virtual void OnModelDisposed()
    {
        RemoveBadgeViewListeners();
        RemovePopupViewListeners();
        RemoveModelListeners();

        // Only views that were actually created are disposed; the check avoids building a view
        // just to dispose it.
        if (popupView.IsValueCreated)
        {
            popupView.Value.Dispose();
        }

        if (badgeView.IsValueCreated)
        {
            badgeView.Value.Dispose();
        }
    }
}
