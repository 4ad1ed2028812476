/*
 * Runs the production multiplier ad placement without the base placement class. An offer can be
 * accepted for free, after a video ad, or for hard currency. Each way ends in GrantReward, which
 * starts the global boost under BOOST_ID on the shared timed boost provider and logs the use.
 * Provider events are filtered to that id and re-raised as this model's events until Dispose
 * unsubscribes.
 */
using System;
using UnityEngine;
using Lormero.Ads.Core;

public class ProductionMultiplierModel : IAdPlacementModel
{
    public event Action OnDisposed;
    public event Action OnInteract;
    public event Action OnPlacementAccepted;
    public event Action OnRewardGranted;
    public event Action OnBoostActivated;
    public event Action OnBoostDeactivated;

    /// <summary>
    /// Key for this model's boost in the shared provider; ActiveBoost and both event filters depend
    /// on it.
    /// </summary>
    public const string BOOST_ID = "PRODUCTION_MULTIPLIER";

    public bool ShowInEntranceUI => Settings.ShowInEntranceUI;
    /// <summary>
    /// The offer is free while no-ads is active, or before any rewarded use has been counted.
    /// </summary>
    public bool HasFreeAds => noAdsModel.IsActive() || UseCount == 0;
    public float Multiplier => Settings.MultiplierReward;
    public float TimeReward => Settings.BaseTimeReward;
    public float MaxBoostTime => Settings.MaxTimeReward;
    public bool IsBoostActive => ActiveBoost != null;
    public TimeSpan BoostTimeLeft => ActiveBoost?.TimeLeft ?? default;
    public TimedBoostActivation ActiveBoost => incomeBoostManager.GetBoost(BOOST_ID);
    public AbsoluteCurrency Cost { get; private set; }


    public AdSource Id => AdSource.ProductionMultiplier;
    public int UseCount => data.GetRewardedCount(Id);
    public IProductionMultiplierSettings Settings { get; }
    

    private readonly ITimedBoostProvider incomeBoostManager;
    private readonly IAnalyticsManager analytics;
    private readonly INoAdsModel noAdsModel;
    private readonly AdPlacementsData data;
    private readonly IAdManager adManager;

    public ProductionMultiplierModel(ITimedBoostProvider incomeBoostManager, INoAdsModel noAdsModel,
        AdPlacementsData data, IAdManager adManager, IProductionMultiplierSettings settings,
        IAnalyticsManager analytics, IWalletsProvider walletsProvider)
    {
        Settings = settings;
        this.noAdsModel = noAdsModel;
        this.data = data;
        this.adManager = adManager;
        this.incomeBoostManager = incomeBoostManager;
        this.analytics = analytics;
        
        incomeBoostManager.OnBoostActivated += HandleBoostActivated;
        incomeBoostManager.OnBoostExpired += HandleBoostExpired;
        
        // Built once here, so the hard currency price is read from settings only at construction.
        Cost = new AbsoluteCurrency(walletsProvider, settings.HardCurrencyCost, CurrencyType.Hard, MapId.Invalid);
    }

    public void Interact()
    {
        OnInteract?.Invoke();
    }

    /// <summary>
    /// GrantReward is passed as the ad callback. OnPlacementAccepted fires once ShowVideoAd
    /// returns, while the free path returns without raising it.
    /// </summary>
    public void AcceptOffer()
    {
        if (HasFreeAds)
        {
            GrantReward();
            return;
        }
        
        Debug.Log("dev-------1--展示广告----1--ID-" + Id.ToString());
        ApplicationSession.ShowVideoAd("ad_campaign", GrantReward);
        Debug.Log("dev---------ad_campaign-------");
        OnPlacementAccepted?.Invoke();
    }

    public void AcceptOfferUsingCurrency()
    {
        var cost = Cost;
        if (cost.Spend())
        {
            GrantReward();
        }
    }
    
    /// <summary>
    /// Limits the granted time to MaxBoostTime minus the time the current boost has left. Example:
    /// with TimeReward 60, MaxBoostTime 300 and 270 seconds left, it passes 30.
    /// </summary>
    private void GrantReward()
    {
        var baseBoost = ActiveBoost;
        float totalBoostTime = TimeReward;
        
        if (baseBoost != null)
        {
            var currentBoostTimeLeft = (float) baseBoost.TimeLeft.TotalSeconds;
            totalBoostTime = Mathf.Min(totalBoostTime, MaxBoostTime - currentBoostTimeLeft);
        }        
        
        incomeBoostManager.ActivateGlobalBoost(BOOST_ID, Multiplier, totalBoostTime);
        // This must follow the activation, because LogAnalytics reads ActiveBoost, which is null
        // until a boost under BOOST_ID exists.
        LogAnalytics();
        OnRewardGranted?.Invoke();
    }

    private void LogAnalytics()
    {
        // Example: MaxBoostTime 300, 180 seconds left and TimeReward 60 log a usage of 2.
        var usage = Mathf.FloorToInt((MaxBoostTime - (float) ActiveBoost.TimeLeft.TotalSeconds) / TimeReward);
        analytics.ProductionMultiply(usage);
        data.IncreaseRewardedCount(Id, 1);
    }

    /// <summary>
    /// The provider reports boosts of every id, so events for other ids are ignored.
    /// </summary>
    private void HandleBoostActivated(TimedBoostActivation boostId)
    {
        if (boostId.Id != BOOST_ID)
        {
            return;
        }
        
        OnBoostActivated?.Invoke();
    }
    
    private void HandleBoostExpired(TimedBoostActivation boostId)
    {
        if (boostId.Id != BOOST_ID)
        {
            return;
        }
        
        OnBoostDeactivated?.Invoke();
    }

    /// <summary>
    /// Unsubscribing stops the provider from calling into a disposed model; OnDisposed fires last.
    /// </summary>
    public void Dispose()
    {
        incomeBoostManager.OnBoostActivated -= HandleBoostActivated;
        incomeBoostManager.OnBoostExpired -= HandleBoostExpired;
        OnDisposed?.Invoke();
    }
}
