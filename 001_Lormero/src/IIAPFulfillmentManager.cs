/*
 * Initializes, and asynchronously processes purchases and validates receipts from Unity purchasing
 * events.
 */
using System.Threading.Tasks;
using UnityEngine.Purchasing;

public interface IIAPFulfillmentManager
{
    void Initialize();
    Task ProcessPurchase(PurchaseEventArgs e);
    Task<bool> ValidateReceipt(PurchaseEventArgs e);
}
