/*
 * Builds a ProductionMultiplierModel. It takes settings and analytics from singletons and the
 * wallets from the current game session's player, which must exist at call time.
 */
using Lormero.Ads.Core;

public static class ProductionMultiplierModelFactory
{
    public static ProductionMultiplierModel Create(ITimedBoostProvider incomeBoostManager, INoAdsModel noAdsModel, AdPlacementsData data,
        IAdManager adManager)
    {
        return new ProductionMultiplierModel(incomeBoostManager, noAdsModel, data, adManager,
            RemoteProductionMultiplierSettings.Instance,
            AnalyticsManager.Instance, GameSession.Current.Player.WalletsManager);
    }
}
