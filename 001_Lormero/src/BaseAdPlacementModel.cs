/*
 * Common flow for ad-rewarded offers. While free uses remain or no-ads is active, accepting grants
 * the reward directly; otherwise it shows a video ad whose completion grants it. Each grant is
 * counted per source in AdPlacementsData.
 */
using Lormero.Ads.Core;
using Lormero.CurrencySystem;
using UnityEngine;

public abstract class BaseAdPlacementModel : BaseCyclicOfferModel, ITimedAdPlacementModel
{
    public abstract AdSource Id { get; }
    /// <summary>
    /// With FreeAmount 2, use counts 0 and 1 are free, so the third accept shows an ad.
    /// </summary>
    public bool HasFreeAds => UseCount < settings.FreeAmount || noAdsModel.IsActive();
    public int UseCount => data.GetRewardedCount(Id);

    private readonly IAdPlacementSettings settings;
    private readonly AdPlacementsData data;
    private readonly INoAdsModel noAdsModel;
    private readonly IAnalytics analytics;
    private readonly IAdManager adManager;

    public BaseAdPlacementModel(AdPlacementsData data, INoAdsModel noAdsModel, IAnalytics analytics, IAdManager adManager,
        IAdPlacementSettings settings, ICoroutineRunner runner) : base(settings, runner)
    {
        this.data = data;
        this.noAdsModel = noAdsModel;
        this.analytics = analytics;
        this.adManager = adManager;

        this.settings = settings;
    }

    public override void AcceptOffer()
    {
        if (HasFreeAds)
        {
            GrantReward();
        }
        else
        {
            Debug.Log("kdl-------4--展示广告---4---ID-"+Id);
            // The flag is set while the ad plays and cleared again in GrantReward.
            ApplicationSession.IsShowAdRewards = true;
            ApplicationSession.ShowVideoAd("bonus_vip", GrantReward);
            Debug.Log("kdl---------bonus_vip-------");
        }
    }

    public override void DeclineOffer()
    {
        analytics.OnAdDismissed();
        base.DeclineOffer();
    }

    protected override void RefreshSettings()
    {
        base.RefreshSettings();
        // The cooldown scales with the no-ads multiplier; for example, 60 seconds times 0.5 gives
        // 30 seconds.
        acceptCooldown = new CachedWaitForSeconds(settings.AcceptCooldown * noAdsModel.ActiveCooldownMultiplier);
    }

    protected override void GrantReward()
    {
        data.IncreaseRewardedCount(Id, 1);
        base.GrantReward();

        ApplicationSession.IsShowAdRewards = false;
    }
}
