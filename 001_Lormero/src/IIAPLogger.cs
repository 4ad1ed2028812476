/*
 * Confirms pending purchases by product, or the latest unconfirmed one by product and transaction
 * id, with an error path.
 */
using UnityEngine.Purchasing;

public interface IIAPLogger
{
    void ConfirmPendingPurchase(Product product);
    bool ConfirmLatestUnconfirmedPendingPurchase(string productId, string transactionId);
    void ConfirmLatestUnconfirmedPendingPurchaseError(string productId, PurchaseFailureReason error);
}
