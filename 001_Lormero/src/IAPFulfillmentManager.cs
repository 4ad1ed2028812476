/*
 * Turns store purchase events into granted rewards once Initialize has subscribed to the store
 * listener. New purchases are validated off the main thread, first by a local receipt check and
 * then by a cloud check. Back on the main thread, a valid purchase is fulfilled: the reward is
 * granted, the purchase confirmed and OnPurchaseCompleted raised. An invalid one is reported as
 * failed with SignatureInvalid. Restores use only the local check and skip analytics. Both paths
 * hide the waiting feedback UI afterwards, and Dispose removes the subscriptions.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Purchasing;
using Lormero.Ads.Utils;

public class IAPFulfillmentManager : IIAPFulfillmentManager, IDisposable
{
    public readonly IAPFulfillmentFactory FulfillmentFactory;

    private readonly IAnalyticsManager analytics;
    private readonly IWalletsProvider wallets;
    private readonly DefaultStoreListener storeListener;
    /// <summary>
    /// Lazy, so the feedback UI is created only on first use.
    /// </summary>
    private readonly Lazy<IAPWaitingFeedbackUI> waitingFeedbackUI;

    /// <summary>
    /// The argument is true for a restored purchase and false for a new one.
    /// </summary>
    public event Action<bool> OnPurchaseCompleted;

    public IAPFulfillmentManager(IAnalyticsManager analytics, IWalletsProvider wallets, DefaultStoreListener storeListener, IAPFulfillmentFactory fulfillmentFactory, Lazy<IAPWaitingFeedbackUI> waitingFeedbackUI)
    {
        this.analytics = analytics;
        this.wallets = wallets;
        this.storeListener = storeListener;
        FulfillmentFactory = fulfillmentFactory;
        this.waitingFeedbackUI = waitingFeedbackUI;
    }

    public void Initialize()
    {
        storeListener.OnProcessPurchase += HandleProcessPurchase;
        storeListener.OnProcessRestorePurchase += HandleProcessRestorePurchase;
    }

    private void HandleProcessPurchase(PurchaseEventArgs e)
    {
        // Not awaited, so the listener's event returns at once while validation continues on the
        // thread pool.
        Task.Run(() => ProcessPurchase(e));
    }

    public void HandleProcessRestorePurchase(PurchaseEventArgs e)
    {
        Debug.Log("Restoring purchase.");
        MainThread.Schedule(() =>
        {
            // Restores are checked only against the local receipt, and with restoring set to true
            // no analytics event is sent.
            if (IAPLocalReceiptValidator.ValidatePurchase(e))
                HandlePurchaseComplete(e, true);
            else
                DeclinePurchase(e.purchasedProduct, PurchaseFailureReason.SignatureInvalid);
        });
        MainThread.Schedule(() => waitingFeedbackUI.Value.Hide());
    }

    public async Task ProcessPurchase(PurchaseEventArgs e)
    {
        try
        {
            bool valid = await ValidateReceipt(e);
          
            await MainThread.Context;
          
            MainThread.Schedule(() =>
            {
                
                if (valid)
                {
                    HandlePurchaseComplete(e, false);
                    Debug.LogError("@@@@@@@@@@@ Processing SuccessFULL ");
                }else
                    DeclinePurchase(e.purchasedProduct, PurchaseFailureReason.SignatureInvalid);
            });
        }
        catch (Exception ex)
        {
            Debug.LogError(ex);
            throw;
        }
        finally
        {
            // Runs whether validation succeeded, failed or threw, so the waiting feedback does not
            // stay on screen.
            MainThread.Schedule(() => waitingFeedbackUI.Value.Hide());
        }
    }

    public async Task<bool> ValidateReceipt(PurchaseEventArgs e)
    {
        try
        {
            // The local validator runs on the main thread through ScheduleTask. A failed local
            // check returns false without calling the cloud validator.
            bool localValid = await MainThread.ScheduleTask(() => IAPLocalReceiptValidator.ValidatePurchase(e)); 
            if(!localValid)
                return false; 

            ReceiptValidationResponse resposnse = await IAPCloudReceiptValidator.ValidatePurchase(e.purchasedProduct);
            
            // Only a Fail status rejects the purchase; any other status counts as valid.
            if (resposnse.status == ReceiptValidationStatus.Fail)
            {
                Debug.LogError(resposnse);
                return false;
            }

            return true;
        }
        catch (Exception ex)
        {
            Debug.LogError("Receipt validation failed.");
            Debug.LogException(ex);
            // An exception from either stage is logged and counted as an invalid receipt, so the
            // purchase is declined rather than the error propagating.
            return false;
        }
    }

    private void HandlePurchaseComplete(PurchaseEventArgs e, bool restoring)
    {
        if (!restoring)
        {
            analytics.ShopTransactionResult(e.purchasedProduct, "success", wallets.HardCurrencyWallet.Current);
        }

        // The reward is granted before the store confirms the purchase, so if GrantReward throws,
        // the purchase is not confirmed.
        GrantReward(e.purchasedProduct.definition.id);
        storeListener.ConfirmPendingPurchase(e.purchasedProduct);
        OnPurchaseCompleted?.Invoke(restoring);
    }

    private void DeclinePurchase(Product product, PurchaseFailureReason reason)
    {
        // Reports the failure through the store listener's purchase-failed path.
        storeListener.OnPurchaseFailed(product, reason);
    }

    private void GrantReward(string productId)
    {
        // A new fulfiller is created for each grant from the product id.
        FulfillmentFactory.CreateFulfiller(productId).GrantReward();
    }

    public void Dispose()
    {
        storeListener.OnProcessPurchase -= HandleProcessPurchase;
        storeListener.OnProcessRestorePurchase -= HandleProcessRestorePurchase;
    }
}
