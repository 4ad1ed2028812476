using System.Linq;
using UnityEngine.Purchasing;

/// <summary>
/// Purchase log in the save's IAP data. A purchase started by the player waits in the pending list;
/// the store's answer moves it to the complete list, as a success or with its failure reason.
/// </summary>
public class IAPLogger : IIAPLogger
{
    private readonly UserIAPData data;

    public IAPLogger(UserIAPData data)
    {
        this.data = data;
    }

    public bool ConfirmLatestUnconfirmedPendingPurchase(string productId, string transactionId)
    {
        var pending = data.PendingPurchases.LastOrDefault(x => x.ProductId == productId && x.UnityTransactionId == null);
        if (pending == null)
        {
            return false;
        }

        pending.UpdateTransactionId(transactionId);
        return true;
    }

    /// <summary>
    /// A purchase with no pending entry, such as a restored one, is logged as complete on its own.
    /// </summary>
    public void ConfirmPendingPurchase(Product product)
    {
        var pending = data.PendingPurchases.LastOrDefault(x => x.ProductId == product.definition.id && x.UnityTransactionId == product.transactionID);
        if (pending == null)
        {
            data.CompletePurchases.Add(new CompletePurchaseData(product.definition.id, true));
            return;
        }

        data.PendingPurchases.Remove(pending);
        data.CompletePurchases.Add(new CompletePurchaseData(pending, true));
    }

    public void ConfirmLatestUnconfirmedPendingPurchaseError(string productId, PurchaseFailureReason error)
    {
        var pending = data.PendingPurchases.LastOrDefault(x => x.ProductId == productId);
        if (pending == null)
        {
            data.CompletePurchases.Add(new CompletePurchaseData(productId, false, error));
            return;
        }

        data.PendingPurchases.Remove(pending);
        data.CompletePurchases.Add(new CompletePurchaseData(pending, false, error));
    }
}
