/*
 * Runs the investor reward placement on top of BaseAdPlacementModel. Each Interact rolls a fresh
 * prize. The reward is granted either through the base class's ad flow or by spending hard
 * currency. Both paths end in GrantReward, which credits the rolled prize before the base grant
 * runs.
 */
using UnityEngine;
using Lormero.Ads.Core;

public class InvestorRewardsModel : BaseAdPlacementModel
{
    private readonly IInvestorRewardsSettings settings;
    private readonly IRandomProvider randomProvider;
    private readonly IWalletsProvider walletProvider;
    private readonly ICurrencyGenerationInfo currencyGenerationInfo;
    private readonly MapEntities mapEntities;
    public InvestorRewardsPrize ActivePrize { get; private set; }
    public override AdSource Id => AdSource.InvestorReward;
    public int HardCurrencyPrice => settings.HardCurrencyPrice;
    
    public InvestorRewardsModel(AdPlacementsData data, INoAdsModel noAdsModel, IAnalytics analytics, IAdManager adManager,
        IInvestorRewardsSettings settings, ICoroutineRunner runner, ICurrencyGenerationInfo currencyGenerationInfo, MapEntities mapEntities, IRandomProvider randomProvider, IWalletsProvider walletProvider)
        : base(data, noAdsModel, analytics, adManager, settings, runner)
    {
        this.settings = settings;
        this.randomProvider = randomProvider;
        this.walletProvider = walletProvider;
        this.currencyGenerationInfo = currencyGenerationInfo;
        this.mapEntities = mapEntities;
    }
    
    /// <summary>
    /// The prize is rolled before base.Interact, so ActivePrize is already set when the base
    /// handling runs.
    /// </summary>
    public override void Interact()
    {
        ActivePrize = InvestorRewardsPrizeFactory.Create(settings, currencyGenerationInfo, mapEntities, randomProvider);
        base.Interact();
    }

    public override void AcceptOffer() { /* Unused; please refer below */ }
    
    /// <summary>
    /// Ad calls the base class implementation directly, bypassing the empty override above.
    /// HardCurrency grants only when Spend succeeds, and it reads the price from settings on each
    /// call. Any other value does nothing.
    /// </summary>
    public void AcceptOffer(OfferAcceptType acceptType)
    {
        switch (acceptType)
        {
            case OfferAcceptType.Ad:
                
                base.AcceptOffer();
                break;
            case OfferAcceptType.HardCurrency:
                
                var cost = new AbsoluteCurrency(walletProvider, HardCurrencyPrice, CurrencyType.Hard, MapId.Invalid);
                if (cost.Spend())
                {
                    GrantReward();
                }
                break;
        }
    }

    /// <summary>
    /// Interact must have run first, since ActivePrize is null until then.
    /// </summary>
    protected override void GrantReward()
    {
        ActivePrize.Currency.Earn(CurrencyEarnSource.InvestorRewards);
        base.GrantReward();
    }
}
