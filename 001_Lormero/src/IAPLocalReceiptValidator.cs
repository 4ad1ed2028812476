/*
 * Checks a purchase receipt on the device with Unity's CrossPlatformValidator, using the Google
 * Play and Apple tangle data and the application identifier. The validated receipts must contain
 * both the purchased product id and its transaction id. Only IAPSecurityException is turned into
 * false; other exceptions reach the caller.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public static class IAPLocalReceiptValidator
{
    public static bool ValidatePurchase(PurchaseEventArgs purchaseEvent)
    {
        bool valid = true;
        CrossPlatformValidator validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        
        try
        {
            IPurchaseReceipt[] result = validator.Validate(purchaseEvent.purchasedProduct.receipt);
            
            // The product id and the transaction id are each matched separately, so the two
            // matches may come from different receipts in the result.
            if(!result.Any(x => x.productID == purchaseEvent.purchasedProduct.definition.id))
                throw new IAPSecurityException($"Invalid product Definition: {purchaseEvent.purchasedProduct.definition.id}");

            if(!result.Any(x => x.transactionID == purchaseEvent.purchasedProduct.transactionID))
                throw new IAPSecurityException($"Invalid product Definition: {purchaseEvent.purchasedProduct.transactionID}");
        }
        catch (IAPSecurityException exception)
        {
            Debug.LogError($"Invalid receipt, not unlocking content {exception}");
            valid = false;
        }

        return valid;
    }
}
