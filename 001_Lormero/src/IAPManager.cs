/*
 * Sets up in-app purchasing. The constructor builds the store listener, fulfillment, product,
 * offer, shop and popup controllers from GameSession.Current services, all sharing one
 * DefaultStoreListener. Initialize must follow: it creates the purchasing module and configuration
 * builder, fills the catalog from the remote IAP settings, subscribes fulfillment to purchase
 * events and starts Unity Purchasing. Later settings updates rebuild the catalog on the same
 * builder. Dispose unsubscribes from settings and disposes the controllers it created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing;

public class IAPManager : IDisposable
{
    public IAPProductManagerModel ProductManager { get; }
    public DefaultStoreListener StoreListener { get; }
    public readonly ShopManager ShopManager;
    public readonly OfferManager OfferManager;
    public readonly CurrencyExchangeManagementModel CurrencyExchange;
    public readonly ShopUIController ShopUIController;
    public readonly IAPFulfillmentManager FulfillmentManager;

    private readonly RemoteIAPSettings settings;
    private readonly IAPPurchaseErrorUIController IAPPurchaseErrorUIController;
    private readonly NotEnoughHardCurrencyPopupUIController notEnoughHardCurrencyPopupUIController;

    private StandardPurchasingModule module;
    /// <summary>
    /// builder stays null until Initialize, and GenerateCatalog dereferences it, so a settings
    /// OnUpdate raised before Initialize would throw.
    /// </summary>
    private ConfigurationBuilder builder;

    public IAPManager(UserIAPData userIAPData, NoAdsData noAdsData, AdPlacementsData adData, DailyRewardData dailyRewardData, OfferRepetitionProgressData offerRepetitionProgress)
    {
        PersistentUI persistentUI = GameSession.Current.UIManager.PersistentUI;
        WalletsManager wallets = GameSession.Current.Player.WalletsManager;
        settings = RemoteIAPSettings.Instance;

        StoreListener = new DefaultStoreListener(wallets,
            AnalyticsManager.Instance,
            GameSession.Current.Analytics,
            userIAPData,
            new IAPLogger(userIAPData));
        
        FulfillmentManager = new IAPFulfillmentManager(AnalyticsManager.Instance, wallets, StoreListener,
            new IAPFulfillmentFactory(settings, GameSession.Current.ItemCatalog, GameSession.Current.Player.Inventory, wallets,
                GameSession.Current.TimedBoostManager,GameSession.Current.UIManager.ItemEarnedFeedback),GameSession.Current.UIManager.IAPWaitingFeedback);
        
        ProductManager = new IAPProductManagerModel(new IAPModelFactory(wallets), StoreListener, settings);
        // OfferManager and ShopManager take ProductManager as a dependency, so it is built first.
        OfferManager = new OfferManager(StoreListener, ProductManager,noAdsData, adData, dailyRewardData, offerRepetitionProgress);
        ShopManager = new ShopManager(StoreListener, ProductManager, OfferManager);
        IAPPurchaseErrorUIController = new IAPPurchaseErrorUIController(StoreListener,
            IAPShopViewFactory.LazyCreateErrorPopupUI(persistentUI.PopupsContainer));
        notEnoughHardCurrencyPopupUIController = new NotEnoughHardCurrencyPopupUIController(GameSession.Current.Player.WalletsManager.HardCurrencyWallet,
            IAPShopViewFactory.LazyCreateNotEnoughCurrencyPopupUI(persistentUI.PopupsContainer), StoreListener);

        // Settings updates regenerate the catalog from the new IAP list.
        settings.OnUpdate += GenerateCatalog;
    }

    public void Initialize()
    {
        module = StandardPurchasingModule.Instance();
        // StandardUser mode only affects the fake store that Unity Purchasing uses when no real
        // store is available, as in the editor.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
        builder = ConfigurationBuilder.Instance(module);
        GenerateCatalog();
        // Fulfillment subscribes to the listener before UnityPurchasing.Initialize, so purchases
        // processed during initialization reach its handlers.
        FulfillmentManager.Initialize();
        UnityPurchasing.Initialize(StoreListener, builder);
    }

    private void GenerateCatalog()
    {
        // Clearing first means an update replaces the catalog, dropping products no longer in the
        // settings.
        builder.products.Clear();
        IEnumerable<ProductDefinition> products = settings.IAPs
            .Select(x => new ProductDefinition(x.Id, x.Id,
                x.Consumable ? ProductType.Consumable : ProductType.NonConsumable));

        builder.AddProducts(products);
    }

    public void Dispose()
    {
        settings.OnUpdate -= GenerateCatalog;
        IAPPurchaseErrorUIController.Dispose();
        ShopManager.Dispose();
        notEnoughHardCurrencyPopupUIController.Dispose();
        FulfillmentManager.Dispose();
        OfferManager.Dispose();
    }
}
