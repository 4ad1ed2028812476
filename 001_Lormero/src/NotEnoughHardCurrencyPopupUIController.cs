/*
 * Listens to the wallet from construction until Dispose. The popup view is created lazily on the
 * first failed spend, and its shop button handler is attached at that moment.
 */
using System;

/// <summary>
/// Opens the not-enough-hard-currency popup when a hard currency spend fails; its button closes
/// it and opens the shop.
/// </summary>
public class NotEnoughHardCurrencyPopupUIController : IDisposable
{
    private readonly HardCurrencyWallet wallet;
    private readonly Lazy<NotEnoughHardCurrencyPopupUIView> view;
    private readonly DefaultStoreListener storeListener;

    public NotEnoughHardCurrencyPopupUIController(HardCurrencyWallet wallet, Lazy<NotEnoughHardCurrencyPopupUIView> view, DefaultStoreListener storeListener)
    {
        this.wallet = wallet;
        this.view = view;
        this.storeListener = storeListener;

        wallet.OnSpendFail += HandleSpendFail;
    }

    private void HandleSpendFail()
    {
        // Checked before reading Value, because reading Value creates the view; this way the
        // handler is subscribed exactly once, on creation.
        if (!view.IsValueCreated)
        {
            view.Value.OnShopButtonClick += HandleShopButtonClick;
        }

        view.Value.Open();
    }

    private void HandleShopButtonClick()
    {
        view.Value.Close();
        storeListener.Interact();
    }

    public void Dispose()
    {
        wallet.OnSpendFail -= HandleSpendFail;
        // Unsubscribes only from a view that already exists, so Dispose never creates one.
        if (view.IsValueCreated)
        {
            view.Value.OnShopButtonClick -= HandleShopButtonClick;
        }
    }
}
