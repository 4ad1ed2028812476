/*
 * Builds three ad placement models for the active map: investor rewards, city boost and production
 * multiplier. Each is registered in a dictionary under its own AdSource id and wired to a
 * controller that uses lazily created views. The investor rewards and city boost controllers are
 * initialized and then not kept; the production multiplier and idle reward controllers are exposed
 * as members. After construction, Initialize starts the investor rewards and city boost models,
 * and Dispose disposes all three models.
 */
using System;
using System.Collections.Generic;
using Lormero.Ads.Core;
using UnityEngine.Purchasing;

public class AdPlacementsManager : IAdPlacementsManager, IDisposable
{
    public readonly ProductionMultiplierController ProductionMultiplierController;

    public IdleRewardUIController IdleRewardUIController { get; }

    public readonly ProductionMultiplierModel ProductionMultiplier;

    private readonly InvestorRewardsModel investorRewards;

    private readonly CityBoostModel cityBoost;

    /// <summary>
    /// Keyed by each model's Id; Dictionary.Add throws if two models report the same source.
    /// </summary>
    private readonly Dictionary<AdSource, IAdPlacementModel> models = new Dictionary<AdSource, IAdPlacementModel>(4);

    public AdPlacementsManager(AdPlacementsData data, INoAdsModel noAdsModel, PopupOfferManagerModel popupOfferModel,
        IAdManager adManager, ICoroutineRunner runner, UIManager uiManager, IdleRewardManager idleRewardManager,
        ISoundEffectsModel audioModel, CameraDrag activeCamera, ITimedBoostProvider incomeBoostProvider,
        MapManager mapManager, IInitializableStoreListener storeListener, IWalletsProvider walletsProvider)
    {
        // Analytics comes from the current game session, not from the constructor parameters.
        var gameAnalytics = GameSession.Current.Analytics;

        this.investorRewards = InvestorRewardsModelFactory.Create(data, noAdsModel, gameAnalytics, adManager, runner, mapManager.ActiveMap.CurrencyGenerationInfo, mapManager.ActiveMap.MapEntities, walletsProvider);

        models.Add(investorRewards.Id, investorRewards);

        new InvestorRewardsController(popupOfferModel, InvestorRewardsViewFactory.CreateBadgeLazy(uiManager.PersistentUI.AdPlacementsBadgeContainer),
            InvestorRewardsViewFactory.CreatePopupLazy(uiManager.PersistentUI.PopupsContainer), this.investorRewards, audioModel, 
            uiManager.Particles.SoftCurrency, mapManager.ActiveMapView.InvestorRewardsView, storeListener, uiManager.IAPWaitingFeedback)
            .Initialize();

        // The city boost gets its own local boost handler, built from the map's round time boost
        // modifier and the active map id.
        this.cityBoost = CityBoostModelFactory.Create(data, noAdsModel, gameAnalytics, adManager, runner, new LocalTimedBoostHandler(mapManager.Modifiers.RoundTimeBoost, mapManager.ActiveMap.MapId), mapManager.ActiveMap.GuestGenerator);

        models.Add(cityBoost.Id, cityBoost);
        new CityBoostController(CityBoostViewFactory.CreateBadgeLazy(uiManager.PersistentUI.AdPlacementsBadgeContainer),
            CityBoostViewFactory.CreatePopupLazy(uiManager.PersistentUI.PopupsContainer),
            CityBoostViewFactory.CreateTimerLazy(uiManager.PersistentUI.UpperBadgeContainer), this.cityBoost, audioModel,
            mapManager.ActiveMap.GuestGenerator, mapManager.ActiveMap.MapEntities.ExtraGuestsSpawnRange,
            mapManager.ActiveMapView).Initialize();

        ProductionMultiplier = ProductionMultiplierModelFactory.Create(incomeBoostProvider, noAdsModel, data, adManager);
        models.Add(ProductionMultiplier.Id, ProductionMultiplier);
        this.ProductionMultiplierController =
            new ProductionMultiplierController(mapManager.ActiveMapUIView.OpenProductionMultiplierButton,
                popupOfferModel,
                ProductionMultiplierViewFactory.CreatePopupLazy(uiManager.PersistentUI.PopupsContainer),
                ProductionMultiplierViewFactory.CreateTimerLazy(uiManager.PersistentUI.UpperBadgeContainer),
                ProductionMultiplier, audioModel, storeListener, uiManager.IAPWaitingFeedback);

        // Initialized right away, while the idle reward controller created next is only
        // constructed.
        this.ProductionMultiplierController.Initialize();

        this.IdleRewardUIController = new IdleRewardUIController(idleRewardManager, popupOfferModel,
                IdleRewardUIViewFactory.CreateLazy(uiManager.PersistentUI.PopupsContainer), audioModel, activeCamera, 
                uiManager.Particles.SoftCurrency, storeListener, uiManager.IAPWaitingFeedback);
    }

    /// <summary>
    /// Throws KeyNotFoundException for any source that none of the three models registered.
    /// </summary>
    public IAdPlacementModel GetPlacementModel(AdSource source)
    {
        return models[source];
    }

    /// <summary>
    /// Only investor rewards and city boost are initialized here; the production multiplier model
    /// gets no call.
    /// </summary>
    public void Initialize()
    {
        investorRewards.Initialize();
        cityBoost.Initialize();
    }

    /// <summary>
    /// Disposes the three models; the controllers created in the constructor are not disposed here.
    /// </summary>
    public void Dispose()
    {
        ProductionMultiplier.Dispose();
        investorRewards.Dispose();
        cityBoost.Dispose();
    }
}
