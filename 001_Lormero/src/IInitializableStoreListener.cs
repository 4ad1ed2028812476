/*
 * Extends Unity IAP's IStoreListener with events for finished initialization, a completed purchase
 * by string and a purchase failure reason. It also adds an initialized flag, the store controller,
 * and calls to restore purchases and to start a purchase by product id.
 */
using System;
using UnityEngine.Purchasing;

public interface IInitializableStoreListener : IStoreListener {
    event Action OnInitializationFinished;
    event Action<string> OnPurchaseComplete;
    event Action<PurchaseFailureReason> OnPurchaseError;

    bool Initialized { get; }
    IStoreController StoreController { get; }

    void RestorePurchase();
    void InitiatePurchase(string productId);
}
