/*
 * Creates the shop's currency exchange model, its offer popup controller, the full-screen shop
 * controller and the open-shop button controller from GameSession.Current, all using the shared
 * store listener. Views are created lazily inside the persistent UI containers. Dispose disposes
 * the three controllers created here; the exchange model is not disposed.
 */
using System;
using UnityEngine;

public class ShopManager : IDisposable
{
    public readonly ShopUIController ShopUIController;
    public readonly CurrencyExchangeManagementModel CurrencyExchangeShopOffer;

    private readonly CurrencyExchangeShopOfferPopupUIController currencyExchangeShopOfferPopupUIController;
    private readonly Lazy<ShopUIView> View;
    private readonly OpenShopButtonUIController openShopButton;

    public ShopManager(DefaultStoreListener storeListener, IAPProductManagerModel productManager, OfferManager offerManager)
    {
        PersistentUI persistentUI = GameSession.Current.UIManager.PersistentUI;
        // One exchange model is passed to both the popup controller and the shop controller, so
        // both work from the same instance.
        CurrencyExchangeShopOffer = new CurrencyExchangeManagementModel(RemoteCurrencyExchangeSettings.Instance,
            CurrencyGenerationInfoProvider.Instance);
        currencyExchangeShopOfferPopupUIController =
            new CurrencyExchangeShopOfferPopupUIController(offerManager.PopupOffers, 
                CurrencyExchangeShopOffer,
                OfferViewFactory.LazyCreateCurrencyExchangeOfferPopup(persistentUI.PopupsContainer),
                GameSession.Current.AudioModel.SFX,
                GameSession.Current.UIManager.Particles.SoftCurrency,
                storeListener,GameSession.Current.UIManager.IAPWaitingFeedback);
        // Lazy, so the full-screen shop view is built only on first access.
        View = IAPShopViewFactory.LazyCreateShopUI(persistentUI.FullScreenUIContainer);
        ShopUIController = new ShopUIController(storeListener, productManager
            ,offerManager, CurrencyExchangeShopOffer,ApplicationSession.ConnectionVerifier, View, 
            GameSession.Current.AudioModel.SFX,GameSession.Current.UIManager.IAPWaitingFeedback);
        openShopButton = new OpenShopButtonUIController(storeListener, persistentUI.OpenShopButton);
        Debug.Log("00000000000 openShopButton 000000000000");
    }

    public void Dispose()
    {
        ShopUIController.Dispose();
        openShopButton.Dispose();
        currencyExchangeShopOfferPopupUIController.Dispose();
    }
}
