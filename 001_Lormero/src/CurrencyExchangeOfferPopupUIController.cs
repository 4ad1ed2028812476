using System;
using UnityEngine;

/// <summary>
/// Currency exchange popup: embeds a popup offer controller and declines the offer when the popup
/// closes without acceptance.
/// </summary>
public class CurrencyExchangeOfferPopupUIController : INonStackableUI
{
    public event Action<INonStackableUI> OnOpen;

    private readonly CurrencyExchangeOfferModel model;
    private readonly IInitializableStoreListener storeListener;
    private readonly Lazy<IAPWaitingFeedbackUI> waitingOverlay;
    private readonly PopupOfferManagerModel popupOfferManager;
    private readonly ILazy<CurrencyExchangePopupUIView> view;
    private readonly ISoundEffectsModel sfxModel;
    private readonly SoftCurrencyParticles softCurrencyParticles;
    /// <summary>
    /// Reset on each open; decides at close whether DeclineOffer is sent.
    /// </summary>
    private bool offerAccepted;

    private PopupOfferUIController popupOfferController;

    public CurrencyExchangeOfferPopupUIController(PopupOfferManagerModel popupOfferManager, CurrencyExchangeOfferModel model, 
        ILazy<CurrencyExchangePopupUIView> view, ISoundEffectsModel audioModel, SoftCurrencyParticles softCurrencyParticles,
        IInitializableStoreListener storeListener, Lazy<IAPWaitingFeedbackUI> waitingOverlay)
    {
        this.model = model;
        this.storeListener = storeListener;
        this.waitingOverlay = waitingOverlay;

        this.popupOfferManager = popupOfferManager;
        this.view = view;
        this.sfxModel = audioModel;
        this.softCurrencyParticles = softCurrencyParticles;

        // The popup offer controller is not built in this case, since InitializeView returns
        // early, so SyncView would hit a null controller.
        if (view.IsValueCreated)
        {
            AddViewListeners();
        }

        model.OnPopupShow += HandleInteraction;
        model.OnPopupHide += Close;

        model.OnPurchased += ShowParticles;
    }

    #region INonStackableUI

    public void Enable()
    {
        offerAccepted = false;
        InitializeView();
        SyncView();

        // AddViewListeners removes before adding, so repeated opens never stack duplicate
        // handlers.
        AddViewListeners();

        sfxModel.PlayEntityUI();
        OnOpen?.Invoke(this);
    }

    public void Disable()
    {
        RemoveViewListeners();
        // Assumes InitializeView created the popup offer controller during Enable.
        popupOfferController.Disable();

        sfxModel.PlayEntityUI();
    }

    private void Close()
    {
        if (view.IsValueCreated)
        {
            view.Value.Close();
        }
    }

    void INonStackableUI.Close()
    {
        Close();
    }

    #endregion
    #region View

    private void InitializeView()
    {
        if (view.IsValueCreated) return;

        // Reading view.Value here creates the lazy view; the controller is built only on that
        // first creation.
        popupOfferController = new PopupOfferUIController(PopupType.CurrencyExchange, popupOfferManager, storeListener,
            view.Value.OfferView, view.Value.BundleOfferView, waitingOverlay);
    }

    private void SyncView()
    {
        popupOfferController.Enable();
        view.Value.Setup(CurrencyInfo.FromAbsoluteCurrency(model.From), CurrencyInfo.FromAbsoluteCurrency(model.To));
    }

    #endregion

    #region Listeners

    private void HandleInteraction()
    {
        Enable();

        view.Value.Open();
    }

    private void AddViewListeners()
    {
        // Clearing first makes this idempotent; it runs both at construction and on every Enable.
        RemoveViewListeners();

        view.Value.OnClose += HandleViewClose;
        view.Value.OnOfferAccept += OnAcceptClick;
    }

    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnClose -= HandleViewClose;
            view.Value.OnOfferAccept -= OnAcceptClick;
        }
    }


    private void OnAcceptClick()
    {
        // Set before AcceptOffer so the close handler never sends a decline for an accepted offer.
        offerAccepted = true;
        model.AcceptOffer(null);
    }

    private void HandleViewClose()
    {
        // Any close without accepting counts as a decline, including a close raised through the
        // model's hide event.
        if (!offerAccepted)
        {
            model.DeclineOffer();
        }

        Disable();
    }

    #endregion

    private void ShowParticles(string a = null)
    {
        // Fixed particle burst of 40 for each purchase event.
        softCurrencyParticles.CreateAndPlay(40);
    }

    public void Dispose()
    {
        // Null when the view was never created through InitializeView.
        popupOfferController?.Dispose();

        model.OnPopupShow -= HandleInteraction;
        model.OnPopupHide -= Close;
        
        model.OnPurchased -= ShowParticles;

        RemoveViewListeners();
    }
}
