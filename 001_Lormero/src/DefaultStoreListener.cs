/*
 * Adapts Unity IAP's store callbacks to the game and turns each callback into one of its events. A
 * purchase starts in InitiatePurchase, which records a PendingPurchaseData in the user's IAP data.
 * The store then answers through ProcessPurchase or OnPurchaseFailed, and both settle the purchase
 * with the logger first. ProcessPurchase leaves the transaction pending, so it ends only when
 * ConfirmPendingPurchase logs it, confirms it with the store and raises OnPurchaseComplete.
 * Restoring goes through the Apple extension and needs OnInitialized to have run first.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class DefaultStoreListener : IInitializableStoreListener, IStoreListener
{
#pragma warning disable 67
    public event Action OnInteraction;
    public event Action<PurchaseEventArgs> OnProcessPurchase;
    public event Action<PurchaseEventArgs> OnProcessRestorePurchase;
    public event Action OnRestorePurchaseComplete;
    public event Action<PurchaseFailureReason> OnPurchaseError;
    public event Action OnInitializationFinished;
    public event Action<string> OnPurchaseComplete;
#pragma warning restore 67
    
    private readonly IWalletsProvider wallets;
    private readonly UserIAPData data;
    private readonly IIAPLogger logger;
    private readonly IAnalyticsManager remoteAnalytics;
    private readonly IAnalytics localAnalytics;
    
    /// <summary>
    /// This becomes true only in OnInitialized; a failed initialization leaves it false.
    /// </summary>
    public bool Initialized { get; private set; }
    /// <summary>
    /// Null until OnInitialized runs; RestorePurchase depends on it.
    /// </summary>
    private IExtensionProvider extensions;

    public IStoreController StoreController { get; private set; }

    public DefaultStoreListener(IWalletsProvider wallets,
        IAnalyticsManager remoteAnalytics,
        IAnalytics localAnalytics,
        UserIAPData data, 
        IIAPLogger logger)
    {
        this.wallets = wallets;
        this.data = data;
        this.logger = logger;
        this.remoteAnalytics = remoteAnalytics;
        this.localAnalytics = localAnalytics;
    }
    
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // The controller is stored before OnInitializationFinished fires, so listeners can start
        // purchases from that event.
        StoreController = controller;
        this.extensions = extensions;
        Initialized = true;
        OnInitializationFinished?.Invoke();
    }
    
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // The failure is only logged: Initialized stays false, no event is raised, and
        // InitiatePurchase keeps reporting PurchasingUnavailable.
        Debug.LogError($"Failure to initialize UnityIAP. Error: {error}");
    }
    
    public void OnPurchaseFailed(Product product, PurchaseFailureReason error)
    {
        // Every failure, including a user cancel, is first settled with the logger against the
        // product id.
        logger.ConfirmLatestUnconfirmedPendingPurchaseError(product.definition.id, error);
        // User cancellations stay out of remote shop analytics; every other reason is sent with
        // the current hard-currency balance.
        if(error != PurchaseFailureReason.UserCancelled)
        {
            remoteAnalytics.ShopTransactionResult(product, error.ToString(), wallets.HardCurrencyWallet.Current);
        }
         
        OnPurchaseError?.Invoke(error);
    }
    
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        try
        {
            // A true result is handled as a new purchase; a false one is routed as a restored
            // purchase.
            if (logger.ConfirmLatestUnconfirmedPendingPurchase(e.purchasedProduct.definition.id,
                    e.purchasedProduct.transactionID))
            {
                OnProcessPurchase.Invoke(e);
            }
            else
            {
                OnProcessRestorePurchase.Invoke(e);
            }
            
            // Pending tells Unity IAP to keep the transaction open until ConfirmPendingPurchase is
            // called for this product.
            return PurchaseProcessingResult.Pending;
        }
        catch (Exception ex)
        {
            Debug.LogError("Error while processing purchase.");
            Debug.LogException(ex);
            // Any exception here, including one thrown by an event handler, is logged, and the
            // transaction is closed as Complete.
            return PurchaseProcessingResult.Complete;
        }
    }
    
    public void InitiatePurchase(string productId)
    {
        // Without a controller nothing is recorded, and PurchasingUnavailable is raised instead.
        if(StoreController != null)
        {
            var pendingPurchase = new PendingPurchaseData(productId);
            // The pending record, with its fresh internal id and start time, is stored before the
            // store is asked to buy.
            data.PendingPurchases.Add(pendingPurchase);
            StoreController.InitiatePurchase(productId );
        }
        else
        {
            OnPurchaseError?.Invoke(PurchaseFailureReason.PurchasingUnavailable);
        }
    }
    
    public void ConfirmPendingPurchase(Product product)
    { 
        // The purchase is logged before the store is told; analytics and OnPurchaseComplete
        // follow. StoreController must already be set.
        logger.ConfirmPendingPurchase(product);
        StoreController.ConfirmPendingPurchase(product);
        localAnalytics.OnIAPPurchased();
        OnPurchaseComplete?.Invoke(product.definition.id);
    }

    public void Interact()
    {
        OnInteraction?.Invoke();
    }

    public void RestorePurchase()
    {
        // This reads extensions, which stays null until OnInitialized has run.
        var apple = extensions.GetExtension<IAppleExtensions>();
        apple.RestoreTransactions(RestoreIOSPurchase);
    }
    
    private void RestoreIOSPurchase(bool result)
    {
        // Raised whatever the result, before the outcome is logged.
        OnRestorePurchaseComplete?.Invoke();

        if (result)
        {
            Debug.Log("Purchase restored successfully.");
        }
        else
        {
            Debug.LogError("Purchase restoration failed.");
        }
    }
    
    /// <summary>
    /// Wraps either an initialization failure reason or a free-form message as an exception.
    /// </summary>
    [Serializable]
    public class IAPInitializationException : Exception
    {
        public IAPInitializationException(InitializationFailureReason error) : base(
            $"IAP Initialization failure. Error: {error}")
        {
        }

        public IAPInitializationException(string message) : base(message)
        {
        }
    }
}
