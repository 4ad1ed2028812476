/*
 * Runs the shop popup. The store listener's OnInteraction enables and opens it, and Enable builds
 * the lazy view on first use, then fills currency exchanges and, when the shop is available, the
 * IAP sections and permanent upgrades. Purchase clicks from the view or the permanent-upgrades
 * controller show a waiting overlay and start the purchase, and a purchase error hides the
 * overlay. While open, connection changes refresh the loading state, and if the store was not
 * initialized yet, finishing initialization syncs the view again. Closing the view disables these
 * listeners.
 */
using System;
using System.Linq;
using UnityEngine.Purchasing;
using Lormero.Ads.Utils;

public class ShopUIController : INonStackableUI, IDisposable
{
    private readonly DefaultStoreListener storeListener;
    private readonly IAPProductManagerModel productManager;
    private readonly IConnectionVerifier connectionVerifier = null;
    private readonly CurrencyExchangeManagementModel currencyExchangeManager = null;
    private readonly Lazy<ShopUIView> view = null;
    private readonly ISoundEffectsModel sfxModel = null;
    private readonly Lazy<IAPWaitingFeedbackUI> waitingOverlay = null;
    private readonly PermanentUpgradesShopUIController permanentUpgradesController = null;

    public event Action<INonStackableUI> OnOpen;

    /// <summary>
    /// Available only with both a connection and an initialized store; otherwise the view shows
    /// loading.
    /// </summary>
    private bool IsShopAvailable => connectionVerifier.HasConnection && storeListener.Initialized;

    public ShopUIController(DefaultStoreListener storeListener, IAPProductManagerModel productManager, 
        OfferManager offerManager, CurrencyExchangeManagementModel currencyExchangeManager,
        IConnectionVerifier connectionVerifier, Lazy<ShopUIView> view, 
        ISoundEffectsModel audioModel, Lazy<IAPWaitingFeedbackUI> waitingOverlay)
    {
        this.storeListener = storeListener;
        this.productManager = productManager;
        this.connectionVerifier = connectionVerifier;
        this.currencyExchangeManager = currencyExchangeManager;

        // The child controller is built from the three models of offerManager and shares
        // productManager; it receives its view only in InitializeView.
        permanentUpgradesController = new PermanentUpgradesShopUIController(offerManager.IncreasedOfflineTime, offerManager.PermanentMultiplier, offerManager.NoAds, productManager);

        this.view = view;

        this.sfxModel = audioModel;
        this.waitingOverlay = waitingOverlay;

        // Same lazy-view rule: attach now if the view already exists, because InitializeView
        // returns early once it is created.
        if (view.IsValueCreated)
        {
            AddViewListeners();
        }

        permanentUpgradesController.OnClick += HandleProductPurchaseClick;

        storeListener.OnInteraction += HandleInteraction;
        storeListener.OnPurchaseError += OnPurchaseError;
    }

    public void Enable()
    {
        // InitializeView must come before SyncView, which reads view.Value and needs the child
        // controller's view set.
        InitializeView();
        SyncView();
        AddListeners();
        view.Value.ResetScroll();
        sfxModel.PlayEntityUI();
        // Passes itself, as INonStackableUI, to OnOpen subscribers.
        OnOpen?.Invoke(this);
    }

    public void Disable()
    {
        RemoveListeners();
        permanentUpgradesController.Disable();
        sfxModel.PlayEntityUI();
    }

    void INonStackableUI.Close()
    {
        // Checked so that closing a shop never shown does not create the view just to close it.
        if (view.IsValueCreated)
        {
            view.Value.Close();
        }
    }

    private void InitializeView()
    {
        if (view.IsValueCreated)
        {
            return;
        }

        // The view is initialized before the child controller gets PermanentUpgradesCategory and
        // subscribes to its offers.
        view.Value.Initialize();
        AddViewListeners();
        permanentUpgradesController.SetView(view.Value.PermanentUpgradesCategory);
    }

    /// <summary>
    /// Updates the view with the currency and purchases statuses.
    /// </summary>
    private void SyncView()
    {
        // The loading flag is set first, so an unavailable shop still shows loading along with
        // filled currency exchanges.
        EvaluateLoadingStatus();

        var currencyExchanges = currencyExchangeManager.Models
            .Select(x => new CurrencyExchangeViewModel(x, currencyExchangeManager.CurrencyGeneration))
            .ToArray();

        view.Value.InitializeCurrencyExchange(currencyExchanges);

        // Without a connection or an initialized store, it stops here, leaving the IAP sections
        // and permanent upgrades unfilled until a later sync.
        if (!IsShopAvailable)
        {
            return;
        }

        var hardCurrencyIAPs = productManager.IAPModels
            .OfType<HardCurrencyIAPModel>()
            .Where(x => !x.Id.Contains(".popup") && x.Visible)
            .ToArray();
        
        view.Value.InitializeHardCurrencyIAP(hardCurrencyIAPs);

        var productBundles = productManager.IAPModels
            .OfType<ShopProductBundleModel>()
            .Where(x => !x.Id.Contains(".popup") && !x.Id.Contains("specialoffer") && x.Visible)
            .ToArray();

        view.Value.InitializeProductBundleIAP(productBundles);


        var specialOfferProductBundles = productManager.IAPModels
            .OfType<ShopProductBundleModel>()
            .Where(x => x.Id.Contains("specialoffer") && x.Visible)
            .ToArray();

        view.Value.InitializeSpecialOfferProductBundleIAP(specialOfferProductBundles);

        // The child is enabled only when the shop is available, so it sets up its offers from an
        // initialized store.
        permanentUpgradesController.Enable();
    }

    private void HandleProductPurchaseClick(string id)
    {
        // The overlay is shown before the purchase starts; OnPurchaseError hides it.
        waitingOverlay.Value.Show();
        storeListener.InitiatePurchase(id);
    }

    private void HandleCurrencyExchangeClick(int id)
    {
        currencyExchangeManager.PromptExchangeCurrency(id);
    }

    private void OnPurchaseError(PurchaseFailureReason reason)
    {
        waitingOverlay.Value.Hide();
    }

    private void HandleInteraction()
    {
        Enable();
        view.Value.Open();
    }

    /// <summary>
    /// Sets the controller status as loading or not, depending on whether an Internet connection exists.
    /// </summary>
    /// <param name="hasConnection">True if the device has an Internet connection, false otherwise.</param>
    private void EvaluateLoadingStatus(bool hasConnection = false)
    {
        // Loading is derived from IsShopAvailable at call time.
        var loadingFlag = !IsShopAvailable;
        view.Value.SetLoadingActive(loadingFlag);
        permanentUpgradesController.SetLoadingActive(loadingFlag);
    }

    #region MVC Event Handling

    private void AddViewListeners()
    {
        view.Value.OnClose += HandleViewClose;
        view.Value.OnHardCurrencyIAPClick += HandleProductPurchaseClick;
        view.Value.OnCurrencyExchangeClick += HandleCurrencyExchangeClick;
        view.Value.OnBundleClick += HandleProductPurchaseClick;
    }

    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnClose -= HandleViewClose;
            view.Value.OnHardCurrencyIAPClick -= HandleProductPurchaseClick;
            view.Value.OnCurrencyExchangeClick -= HandleCurrencyExchangeClick;
            view.Value.OnBundleClick -= HandleProductPurchaseClick;
        }
    }

    private void AddListeners()
    {
        connectionVerifier.OnConnectionStatusChanged += EvaluateLoadingStatus;

        // Subscribes only while the store is not initialized, so SyncView runs again when it
        // finishes and fills the IAP sections.
        if (!storeListener.Initialized)
        {
            storeListener.OnInitializationFinished += SyncView;
        }
    }

    private void RemoveListeners()
    {
        connectionVerifier.OnConnectionStatusChanged -= EvaluateLoadingStatus;
        // Removing a handler that was never added has no effect on a C# event, so this is fine
        // either way.
        storeListener.OnInitializationFinished -= SyncView;
    }

    #endregion

    private void HandleViewClose()
    {
        Disable();
    }

    public void Dispose()
    {
        // Releases the child controller, the store events and the connection and initialization
        // listeners, and detaches view listeners only if the view was created.
        permanentUpgradesController.Dispose();
        storeListener.OnInteraction -= HandleInteraction;
        storeListener.OnPurchaseError -= OnPurchaseError;

        RemoveListeners();
        RemoveViewListeners();
    }
}
