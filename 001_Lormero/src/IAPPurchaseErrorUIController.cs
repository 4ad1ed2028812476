/*
 * Shows an error popup when the store listener reports a failed purchase, except when the user
 * cancelled. The description template is filled either with the localized no-internet text, when
 * purchasing is unavailable, or with the failure reason's enum name. The lazy view is only created
 * on the first error shown.
 */
using System;
using UnityEngine.Purchasing;

public class IAPPurchaseErrorUIController : IDisposable
{
    private readonly DefaultStoreListener storeListener = null;
    private readonly Lazy<IAPPurchaseErrorPopupUIView> view;

    private readonly LocalizedText titleText = new LocalizedText("Generic/shop_purchase_error_title");
    private readonly LocalizedText descriptionText = new LocalizedText("Generic/shop_purchase_error");
    private readonly LocalizedText noConnectionText = new LocalizedText("Generic/generic_no_internet");
    

    public IAPPurchaseErrorUIController(DefaultStoreListener storeListener, Lazy<IAPPurchaseErrorPopupUIView> view)
    {
        this.storeListener = storeListener;
        this.view = view;

        storeListener.OnPurchaseError += HandlePurchaseFailed;
    }

    private void HandlePurchaseFailed(PurchaseFailureReason error)
    {
        // A cancellation is the user's own choice, so no popup appears.
        if (error == PurchaseFailureReason.UserCancelled)
        {
            return;
        }

        string description;

        if (error == PurchaseFailureReason.PurchasingUnavailable)
        {
            // Unavailable purchasing is reported to the player as a missing connection.
            description = descriptionText.Format(noConnectionText.Value);
        }
        else
        {
            // Any other reason is inserted by its enum name, for example PaymentDeclined.
            description = descriptionText.Format(error.ToString());
        }
        view.Value.Setup(titleText, description);
        view.Value.Open();
    }

    public void Dispose()
    {
        storeListener.OnPurchaseError -= HandlePurchaseFailed;
    }
}
