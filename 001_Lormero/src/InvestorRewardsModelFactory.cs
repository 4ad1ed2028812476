/*
 * Assembles an InvestorRewardsModel and supplies the remote settings and random provider
 * singletons, so callers pass only the session services and the map data.
 */
using Lormero.Ads.Core;

public static class InvestorRewardsModelFactory
{
    public static InvestorRewardsModel Create(AdPlacementsData data, INoAdsModel noAdsModel, IAnalytics analytics,
        IAdManager adManager, ICoroutineRunner runner, ICurrencyGenerationInfo stats, MapEntities mapEntities, IWalletsProvider walletsProvider)
    {
        return new InvestorRewardsModel(data, noAdsModel, analytics, adManager, RemoteInvestorRewardsSettings.Instance,
            runner, stats, mapEntities, RandomProvider.Instance, walletsProvider);
    }
}
