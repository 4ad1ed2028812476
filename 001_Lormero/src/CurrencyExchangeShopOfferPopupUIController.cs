/*
 * Shows a confirmation popup for a currency exchange and hosts a shop offer inside it. When the
 * exchange model raises a click, the controller stores the source and target currencies and
 * enables itself. On first use it builds the view along with a PopupOfferUIController for the
 * offer slots, then fills the view and opens it. Accepting runs the exchange with the stored pair
 * and closes the view. The view's close event disables the offer controller and detaches the view
 * handlers, and a completed exchange plays currency particles.
 */
using System;
using I2.Loc;
using Lormero.Monetization;
using UnityEngine.Purchasing;

public class CurrencyExchangeShopOfferPopupUIController : INonStackableUI
{
    private readonly CurrencyExchangeManagementModel model;
    private readonly IInitializableStoreListener storeListener;
    private readonly Lazy<IAPWaitingFeedbackUI> waitingOverlay;
    private readonly PopupOfferManagerModel popupOfferManager;
    private readonly ILazy<CurrencyExchangePopupUIView> view;
    private readonly ISoundEffectsModel sfxModel;
    private readonly SoftCurrencyParticles hardCurrencyParticles;

    /// <summary>
    /// Holds the pair from the latest exchange click; before any click it is the struct's default
    /// value, which SyncView would still read.
    /// </summary>
    private CurrencySelection currencySelection;
    private PopupOfferUIController popupOfferController;

    public event Action<INonStackableUI> OnOpen;

    public CurrencyExchangeShopOfferPopupUIController(
        PopupOfferManagerModel popupOfferManager,
        CurrencyExchangeManagementModel model,
        ILazy<CurrencyExchangePopupUIView> view,
        ISoundEffectsModel audioModel,
        SoftCurrencyParticles hardCurrencyParticles,
        IInitializableStoreListener storeListener,
        Lazy<IAPWaitingFeedbackUI> waitingOverlay)
    {
        this.model = model;
        this.storeListener = storeListener;
        this.waitingOverlay = waitingOverlay;
        this.popupOfferManager = popupOfferManager;
        this.view = view;
        sfxModel = audioModel;
        this.hardCurrencyParticles = hardCurrencyParticles;

        // If the view was already created elsewhere, its events are hooked now rather than waiting
        // for Enable.
        if (view.IsValueCreated)
            AddViewListeners();

        model.OnExchangeClick += HandleInteraction;
        model.OnExchangeComplete += ShowParticles;
    }

    public void Enable()
    {
        InitializeView();
        SyncView();
        // AddViewListeners detaches first, so repeated Enable calls leave exactly one handler per
        // view event.
        AddViewListeners();
        
        sfxModel.PlayEntityUI();

        // Raised on every Enable, so INonStackableUI listeners learn that this popup is opening.
        OnOpen?.Invoke(this);
    }

    public void Disable()
    {
        popupOfferController.Disable();
        RemoveViewListeners();

        sfxModel.PlayEntityUI();
    }

    private void Close()
    {
        if (view.IsValueCreated)
            view.Value.Close();
    }

    void INonStackableUI.Close() => Close();

    private void InitializeView()
    {
        // Reading view.Value in the constructor arguments below creates the view, so the offer
        // controller is built on the Enable that first creates the view.
        if (view.IsValueCreated) return;
        
        popupOfferController = new PopupOfferUIController(
            PopupType.CurrencyExchange,
            popupOfferManager,
            storeListener,
            view.Value.OfferView,
            view.Value.BundleOfferView, 
            waitingOverlay);
    }

    private void SyncView()
    {
        popupOfferController.Enable();
        view.Value.Setup(
            CurrencyInfo.FromAbsoluteCurrency(currencySelection.From), 
            CurrencyInfo.FromAbsoluteCurrency(currencySelection.To));
    }

    private void HandleInteraction(AbsoluteCurrency from, AbsoluteCurrency to)
    {
        // Stored before Enable because SyncView sets up the view from this pair.
        currencySelection = new CurrencySelection(from, to);
        
        Enable();
        view.Value.Open();
    }

    private void HandleConfirmation()
    {
        model.ExchangeCurrency(currencySelection.From, currencySelection.To);
        // The view is closed only after the exchange request has been made.
        view.Value.Close();
    }

    private void AddViewListeners()
    {
        // Removing a handler that is not attached does nothing in C#, so this makes the method
        // safe to call again.
        RemoveViewListeners();
        
        view.Value.OnClose += HandleViewClose;
        view.Value.OnOfferAccept += HandleConfirmation;
    }

    private void RemoveViewListeners()
    {
        if (!view.IsValueCreated)
            return;
        
        view.Value.OnClose -= HandleViewClose;
        view.Value.OnOfferAccept -= HandleConfirmation;
    }
    
    private void HandleViewClose() => Disable();
    
    private void ShowParticles() => hardCurrencyParticles.CreateAndPlay(40);

    public void Dispose()
    {
        model.OnExchangeClick -= HandleInteraction;
        model.OnExchangeComplete -= ShowParticles;
        popupOfferController?.Dispose();
        RemoveViewListeners();
    }
    
    private readonly struct CurrencySelection
    {
        public readonly AbsoluteCurrency From;
        public readonly AbsoluteCurrency To;
        
        public CurrencySelection(AbsoluteCurrency from, AbsoluteCurrency to)
        {
            From = from;
            To = to;
        }
    }
}
