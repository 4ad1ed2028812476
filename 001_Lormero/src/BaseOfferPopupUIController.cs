/*
 * Drives an offer's popup from model events. OnPopupShow leads to HandleInteraction, which calls
 * Enable (lazy view setup, subclass listeners, SyncView, a UI sound) and then opens the view.
 * Closing the view raises OnClose, which calls Disable to remove the subclass listeners and play
 * the sound again. OnPopupHide closes the view only if it already exists. Purchase start and
 * finish show and hide a waiting indicator, which is created lazily the first time it is needed.
 * Dispose drops the model subscriptions and the view and subclass listeners.
 */
using System;

public abstract class BaseOfferPopupUIController
{
    protected readonly IProductOffer model;
    protected readonly ILazy<BaseOfferPopupUIView> view;
    protected readonly ISoundEffectsModel sfxModel;
    protected readonly Lazy<IAPWaitingFeedbackUI> waitingFeedbackUI;

    /// <summary>
    /// Subclasses push model state into the view here; it runs on every Enable, after AddListeners.
    /// </summary>
    protected abstract void SyncView();

    public BaseOfferPopupUIController(IProductOffer model, ILazy<BaseOfferPopupUIView> view, ISoundEffectsModel audioModel, Lazy<IAPWaitingFeedbackUI> waitingFeedbackUI)
    {
        this.model = model;
        this.view = view;
        this.sfxModel = audioModel;
        this.waitingFeedbackUI = waitingFeedbackUI;

        // A view created elsewhere before construction would otherwise never get its OnClose
        // listener, because InitializeView skips existing views.
        if (view.IsValueCreated)
        {
            AddViewListeners();
        }

        model.OnPopupShow += HandleInteraction;
        model.OnPopupHide += Close;
        model.OnPurchaseStarted += EnableLoading;
        model.OnPurchased += DisableLoading;
    }

    #region Sync

    public void Enable()
    {
        // Must come first: SyncView and the later Open both read view.Value.
        InitializeView();

        AddListeners();
        SyncView();
        
        sfxModel.PlayEntityUI();
    }

    public void Disable()
    {
        RemoveListeners();
        
        sfxModel.PlayEntityUI();
    }

    private void EnableLoading(string a = null)
    {
        // The first purchase start creates the waiting indicator through the Lazy.
        waitingFeedbackUI.Value.Show();
    }

    private void DisableLoading(string a = null)
    {
        waitingFeedbackUI.Value.Hide();
    }

    private void Close()
    {
        if (view.IsValueCreated)
        {
            view.Value.Close();
        }
    }

    #endregion

    #region View

    private void InitializeView()
    {
        // The IsValueCreated check has to run before AddViewListeners, since that first read of
        // view.Value is what creates the view.
        if (view.IsValueCreated) return;

        AddViewListeners();
    }

    #endregion

    #region Listeners

    private void HandleInteraction()
    {
        Enable();

        // Opens only after Enable, so the view already holds synced data when shown.
        view.Value.Open();
    }

    protected virtual void AddListeners()
    {
    }

    protected virtual void RemoveListeners()
    {
    }

    /// <summary>
    /// Overrides should call the base method; otherwise OnClose is not bound and closing the view
    /// never reaches Disable.
    /// </summary>
    protected virtual void AddViewListeners()
    {
        view.Value.OnClose += HandleViewClose;
    }

    protected virtual void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnClose -= HandleViewClose;
        }
    }

    private void HandleViewClose()
    {
        Disable();
    }

    #endregion

    public void Dispose()
    {
        model.OnPopupShow -= HandleInteraction;
        model.OnPopupHide -= Close;
        model.OnPurchaseStarted -= EnableLoading;
        model.OnPurchased -= DisableLoading;
        
        RemoveViewListeners();
        RemoveListeners();
    }
}
