/*
 * Keeps the counter view in step with the wallet: each change is shown as the hard currency emoji
 * followed by the formatted amount, and a tap on the view calls the store listener's Interact.
 * Dispose removes both subscriptions.
 */
using System;

/// <summary>
/// Shows the hard currency balance and opens the shop when the counter is tapped.
/// </summary>
public class HardCurrencyWalletUIController : IDisposable
{
    private readonly HardCurrencyWallet wallet;
    private readonly HardCurrencyUIView view;
    private readonly DefaultStoreListener storeListener;

    public HardCurrencyWalletUIController(HardCurrencyWallet wallet, HardCurrencyUIView view, DefaultStoreListener storeListener)
    {
        this.wallet = wallet;
        this.view = view;
        this.storeListener = storeListener;

        wallet.OnChange += OnChange;
        view.OnClick += storeListener.Interact;
        // Shows the current balance right away instead of waiting for the first change.
        OnChange(wallet.Current);
    }

    private void OnChange(int finalValue)
    {
        var currencyInfo = new CurrencyInfo(finalValue, CurrencyType.Hard, MapId.Invalid);
        view.SetText(currencyInfo.Emoji + currencyInfo.ToFormattedString());
    }

    public void Dispose()
    {
        wallet.OnChange -= OnChange;
        view.OnClick -= storeListener.Interact;
    }
}
