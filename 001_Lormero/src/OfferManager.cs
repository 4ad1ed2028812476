/*
 * Builds every offer model for the session together with its badge and popup UI controllers,
 * wiring each to shared services from ApplicationSession and GameSession.Current and to remote
 * settings singletons. Each model is created before the controllers that observe it. NoAds,
 * IncreasedOfflineTime and PermanentMultiplier come before DailyReward and PopupOffers, which take
 * them as dependencies. Six of the offers are then handed to a badge manager whose change event
 * drives the lower badge container view. Dispose tears everything down, starting with the badge
 * manager so it drops its offer subscriptions first.
 */
using System;
using Google.Play.Review;
using Unity.Lormero.AdManager;
using UnityEngine;

public class OfferManager : IDisposable
{
    /// <summary>
    /// The models are public so other systems can query offers; most controllers stay private and
    /// are touched again only in Dispose.
    /// </summary>
    public readonly NoAdsModel NoAds;
    public readonly IncreasedOfflineTimeModel IncreasedOfflineTime;
    public readonly PermanentMultiplierModel PermanentMultiplier;
    public readonly DailyRewardModel DailyReward;
    public readonly CurrencyExchangeOfferModel SoftCurrency;
    public readonly CurrencyExchangeCyclicOfferModel SoftCurrencyVariant;
    public readonly PopupOfferManagerModel PopupOffers;
    public readonly ShopProductBundleOfferModel ShopProductBundle;
    public readonly SpecialOfferBundleOfferModel SpecialOfferBundles;

    /// <summary>
    /// The badge manager and its controller are kept in fields so they can be disposed; the manager
    /// listens to the offers' badge events.
    /// </summary>
    private readonly OfferBadgeManagerModel badgeManager;
    private readonly BadgeManagerController badgeManagerController;
    private readonly NoAdsBadgeUIController noAdsBadgeUIController;
    private readonly NoAdsPopupUIController noAdsPopupUIController;
    private readonly IncreasedOfflineTimeBadgeUIController increasedOfflineTimeBadgeUIController;
    private readonly IncreasedOfflineTimePopupUIController increasedOfflineTimePopupUIController;
    private readonly PermanentMultiplierBadgeUIController permanentMultiplierBadgeUIController;
    private readonly PermanentMultiplierPopupUIController permanentMultiplierPopupUIController;
    private readonly DailyRewardBadgeUIController dailyRewardBadgeUIController;
    private readonly DailyRewardPopupUIController dailyRewardPopupUIController;
    /// <summary>
    /// The soft currency popup controller is the one controller exposed publicly.
    /// </summary>
    public readonly CurrencyExchangeOfferPopupUIController SoftCurrencyOfferPopupUIController;
    private readonly ShopProductBundleBadgeUIController shopProductBundleBadgeUIController;
    private readonly SpecialOfferBadgeManagerUIController specialOfferBadgeManagerUIController;
    private readonly CurrencyExchangeOfferBadgeUIController softCurrencyOfferBadgeUIController;
    private readonly CurrencyExchangeCyclicOfferBadgeUIController softCurrencyOfferCyclicOfferBadgeUIController;

    public OfferManager(DefaultStoreListener storeListener, IAPProductManagerModel productManager, NoAdsData noAdsData, AdPlacementsData adData, DailyRewardData dailyRewardData, OfferRepetitionProgressData offerRepetitionProgress)
    {
        // Every view below is parented under a persistent UI container, so GameSession.Current and
        // its UIManager must already exist when this constructor runs.
        var persistentUI = GameSession.Current.UIManager.PersistentUI;

        // The lower badge container is switched off before the badge views are created inside it.
        persistentUI.LowerBadgeContainer.SetActive(false);

        // NoAds is built first because DailyReward and PopupOffers both receive it.
        NoAds = new NoAdsModel(
            connectionVerifier: ApplicationSession.ConnectionVerifier,
            adManager: ApplicationSession.AdManager,
            storeListener: storeListener,
            inventory: GameSession.Current.Player.Inventory,
            analytics: GameSession.Current.Analytics,
            settings: RemoteNoAdsSettings.Instance,
            data: noAdsData,
            badgeSettings: RemoteOfferBadgeSettings.Instance);

        // Views come from OfferViewFactory's LazyCreate methods, each given its container: badges
        // go into LowerBadgeContainer and popups into PopupsContainer.
        noAdsBadgeUIController = new NoAdsBadgeUIController(
            model: NoAds,
            view: OfferViewFactory.LazyCreateNoAdsBadge(persistentUI.LowerBadgeContainer),
            settings: RemoteOfferBadgeSettings.Instance);

        // Purchasable offer popups get the product manager and the IAP waiting feedback UI, the
        // same pair the offline time and multiplier popups use.
        noAdsPopupUIController = new NoAdsPopupUIController(
            productManager: productManager,
            model: NoAds,
            view: OfferViewFactory.LazyCreateNoAdsPopup(persistentUI.PopupsContainer),
            audioModel: GameSession.Current.AudioModel.SFX,
            waitingFeedbackUI: GameSession.Current.UIManager.IAPWaitingFeedback);

        // Besides the shared badge settings, this model reads the remote idle reward and offline
        // time offer settings.
        IncreasedOfflineTime = new IncreasedOfflineTimeModel(
            connectionVerifier: ApplicationSession.ConnectionVerifier,
            inventory: GameSession.Current.Player.Inventory,
            catalog: GameSession.Current.ItemCatalog,
            idleRewardSettings: RemoteIdleRewardSettings.Instance,
            offerSettings: RemoteIncreasedOfflineTimeOfferSettings.Instance,
            storeListener: storeListener,
            analytics: GameSession.Current.Analytics,
            badgeSettings: RemoteOfferBadgeSettings.Instance);

        increasedOfflineTimeBadgeUIController = new IncreasedOfflineTimeBadgeUIController(
            model: IncreasedOfflineTime,
            view: OfferViewFactory.LazyCreateIncreasedOfflineTimeBadge(persistentUI.LowerBadgeContainer),
            settings: RemoteOfferBadgeSettings.Instance);

        increasedOfflineTimePopupUIController = new IncreasedOfflineTimePopupUIController(
            productManager: productManager,
            model: IncreasedOfflineTime,
            view: OfferViewFactory.LazyCreateIncreasedOfflineTimePopup(persistentUI.PopupsContainer),
            audioModel: GameSession.Current.AudioModel.SFX,
            waitingFeedbackUI: GameSession.Current.UIManager.IAPWaitingFeedback);

        // PermanentMultiplierModel subscribes to management center, tutorial and analytics events
        // and fills its offers from the item catalog inside its constructor, so those services
        // must already be live here.
        PermanentMultiplier = new PermanentMultiplierModel(
            offerSettings: RemotePermanentMultiplierOfferSettings.Instance,
            connectionVerifier: ApplicationSession.ConnectionVerifier,
            inventory: GameSession.Current.Player.Inventory,
            catalog: GameSession.Current.ItemCatalog,
            storeListener: storeListener,
            stepStateProvider: GameSession.Current.TutorialModel,
            tutorialSettingsProvider: GameSession.Current.TutorialModel,
            managementCenterWrapper: GameSession.Current.ManagementCenterWrapper,
            analytics: GameSession.Current.Analytics,
            badgeSettings: RemoteOfferBadgeSettings.Instance);

        permanentMultiplierBadgeUIController = new PermanentMultiplierBadgeUIController(
            model: PermanentMultiplier,
            view: OfferViewFactory.LazyCreatePermanentMultiplierBadge(persistentUI.LowerBadgeContainer),
            settings: RemoteOfferBadgeSettings.Instance);

        permanentMultiplierPopupUIController = new PermanentMultiplierPopupUIController(
            productManager: productManager,
            model: PermanentMultiplier,
            view: OfferViewFactory.LazyCreatePermanentMultiplierPopup(persistentUI.PopupsContainer),
            audioModel: GameSession.Current.AudioModel.SFX,
            waitingFeedbackUI: GameSession.Current.UIManager.IAPWaitingFeedback);

        // DailyReward takes the NoAds model and ad data and uses DateTimeProvider, while
        // SoftCurrency below uses TimeProvider.
        DailyReward = new DailyRewardModel(
            settings: RemoteDailyRewardSettings.Instance,
            data: dailyRewardData,
            adData: adData,
            noAdsModel: NoAds,
            adManager: ApplicationSession.AdManager,
            timeProvider: DateTimeProvider.Instance,
            wallets: GameSession.Current.Player.WalletsManager,
            coroutineRunner: GameSession.Current.CoroutineRunner,
            localAnalytics: GameSession.Current.Analytics,
            remoteAnalytics: AnalyticsManager.Instance);

        // This badge controller and the soft currency badge controllers take no badge settings,
        // unlike the first three.
        dailyRewardBadgeUIController = new DailyRewardBadgeUIController(
            model: DailyReward,
            view: OfferViewFactory.LazyCreateDailyRewardBadge(persistentUI.LowerBadgeContainer));

        // The daily reward popup plays hard currency particles instead of using the IAP waiting
        // feedback.
        dailyRewardPopupUIController = new DailyRewardPopupUIController(
            model: DailyReward,
            view: OfferViewFactory.LazyCreateDailyRewardPopup(persistentUI.PopupsContainer),
            audioModel: GameSession.Current.AudioModel.SFX,
            hardCurrencyParticles: GameSession.Current.UIManager.Particles.HardCurrency);

        // PopupOffers must come after the three models it receives. It also gets the saved
        // repetition progress, the repetition settings and a random provider.
        PopupOffers = new PopupOfferManagerModel(
            data: offerRepetitionProgress,
            noAds: NoAds,
            increasedOfflineTime: IncreasedOfflineTime,
            permanentMultiplier: PermanentMultiplier,
            settings: RemoteOfferRepetitionSettings.Instance,
            productManagerModel: productManager,
            storeListener: storeListener,
            randomProvider: RandomProvider.Instance);

        SoftCurrency = new CurrencyExchangeOfferModel(
            connectionVerifier: ApplicationSession.ConnectionVerifier,
            storeListener: storeListener,
            runner: GameSession.Current.CoroutineRunner,
            settings: RemoteSoftCurrencyOfferSettings.Instance,
            walletProvider: GameSession.Current.Player.WalletsManager,
            timeProvider: TimeProvider.Instance,
            currencyGenerationInfoProvider: CurrencyGenerationInfoProvider.Instance,
            tutorialStepState: GameSession.Current.TutorialModel,
            tutorialSettingsProvider: GameSession.Current.TutorialModel,
            managementCenterWrapper: GameSession.Current.ManagementCenterWrapper,
            analytics: GameSession.Current.Analytics);

        softCurrencyOfferBadgeUIController = new CurrencyExchangeOfferBadgeUIController(
            model: SoftCurrency,
            view: OfferViewFactory.LazyCreateCurrencyExchangeOfferBadge(persistentUI.LowerBadgeContainer));

        // Besides its model, this popup controller gets PopupOffers and the store listener.
        SoftCurrencyOfferPopupUIController = new CurrencyExchangeOfferPopupUIController(
            popupOfferManager: PopupOffers,
            model: SoftCurrency,
            view: OfferViewFactory.LazyCreateCurrencyExchangeOfferPopup(persistentUI.PopupsContainer),
            audioModel: GameSession.Current.AudioModel.SFX,
            softCurrencyParticles: GameSession.Current.UIManager.Particles.SoftCurrency,
            storeListener: storeListener,
            waitingOverlay: GameSession.Current.UIManager.IAPWaitingFeedback);

        // The cyclic variant shares RemoteSoftCurrencyOfferSettings with SoftCurrency but receives
        // no store listener, connection verifier or wallet.
        SoftCurrencyVariant = new CurrencyExchangeCyclicOfferModel(
            settings: RemoteSoftCurrencyOfferSettings.Instance,
            currencyGenerationInfoProvider: CurrencyGenerationInfoProvider.Instance,
            tutorialStepState: GameSession.Current.TutorialModel,
            tutorialSettingsProvider: GameSession.Current.TutorialModel,
            runner: GameSession.Current.CoroutineRunner,
            analytics: GameSession.Current.Analytics);

        // Its badge goes into AdPlacementsBadgeContainer rather than the lower container, and its
        // popup view comes from the same factory method as the soft currency popup.
        softCurrencyOfferCyclicOfferBadgeUIController = new CurrencyExchangeCyclicOfferBadgeUIController(
            badgeView: OfferViewFactory.LazyCreateCurrencyExchangeCyclicOfferBadge(persistentUI.AdPlacementsBadgeContainer),
            popupView: OfferViewFactory.LazyCreateCurrencyExchangeOfferPopup(persistentUI.PopupsContainer),
            model: SoftCurrencyVariant,
            audioModel: GameSession.Current.AudioModel.SFX,
            softCurrencyParticles: GameSession.Current.UIManager.Particles.SoftCurrency);
        // These two are the only objects here given an explicit Initialize call after
        // construction; the controller is initialized before the model.
        softCurrencyOfferCyclicOfferBadgeUIController.Initialize();
        SoftCurrencyVariant.Initialize();

        ShopProductBundle = new ShopProductBundleOfferModel(
            connectionVerifier: ApplicationSession.ConnectionVerifier,
            inventory: GameSession.Current.Player.Inventory,
            storeListener: storeListener,
            analytics: GameSession.Current.Analytics,
            productManager: productManager);

        SpecialOfferBundles = new SpecialOfferBundleOfferModel(
            connectionVerifier: ApplicationSession.ConnectionVerifier,
            inventory: GameSession.Current.Player.Inventory,
            storeListener: storeListener,
            analytics: GameSession.Current.Analytics,
            productManager: productManager);

        shopProductBundleBadgeUIController = new ShopProductBundleBadgeUIController(
            model: ShopProductBundle,
            view: OfferViewFactory.LazyCreateShopProductBundleBadge(persistentUI.LowerBadgeContainer),
            store: storeListener);

        // Receives the lower container itself rather than one lazily created view.
        specialOfferBadgeManagerUIController = new SpecialOfferBadgeManagerUIController(storeListener, SpecialOfferBundles, persistentUI.LowerBadgeContainer);

        // Only these six offers feed the badge manager. SoftCurrencyVariant and
        // SpecialOfferBundles are left out, so their badges raise no OnBadgeChange and
        // GetBadgePriority cannot find their ids.
        badgeManager = new OfferBadgeManagerModel(new IProductOffer[]
        {
            NoAds,
            IncreasedOfflineTime,
            PermanentMultiplier,
            DailyReward,
            SoftCurrency,
            ShopProductBundle
        });

        // The view is the OfferBadgeManagerView component on the lower badge container itself;
        // GetComponent yields null if that component is absent.
        badgeManagerController = new BadgeManagerController(badgeManager, persistentUI.LowerBadgeContainer.GetComponent<OfferBadgeManagerView>());
    }

    public void Dispose()
    {
        // The badge manager is disposed before the offers, so its handlers come off while the
        // offers are still intact.
        badgeManager.Dispose();
        badgeManagerController.Dispose();

        // The rest is disposed offer by offer, each model next to its own controllers.
        NoAds.Dispose();
        noAdsPopupUIController.Dispose();
        noAdsBadgeUIController.Dispose();

        IncreasedOfflineTime.Dispose();
        increasedOfflineTimeBadgeUIController.Dispose();
        increasedOfflineTimePopupUIController.Dispose();

        PermanentMultiplier.Dispose();
        permanentMultiplierBadgeUIController.Dispose();
        permanentMultiplierPopupUIController.Dispose();

        DailyReward.Dispose();
        dailyRewardBadgeUIController.Dispose();
        dailyRewardPopupUIController.Dispose();

        softCurrencyOfferBadgeUIController.Dispose();
        SoftCurrencyOfferPopupUIController.Dispose();
        SoftCurrencyVariant.Dispose();
        softCurrencyOfferCyclicOfferBadgeUIController.Dispose();
        SoftCurrency.Dispose();

        ShopProductBundle.Dispose();
        shopProductBundleBadgeUIController.Dispose();

        SpecialOfferBundles.Dispose();
    }
}
