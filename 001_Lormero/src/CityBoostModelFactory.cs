/*
 * Builds a CityBoostModel from services the caller supplies. The settings come from the
 * RemoteCityBoostSettings singleton, so callers never pass settings themselves.
 */
using Lormero.Ads.Core;

public static class CityBoostModelFactory
{
    public static CityBoostModel Create(AdPlacementsData data, INoAdsModel noAdsModel, IAnalytics analytics,
        IAdManager adManager, ICoroutineRunner runner, ILocalTimedBoostHandler roundTimeModifier, IGuestRate guestSpawnRate)
    {
        return new CityBoostModel(data, noAdsModel, analytics, adManager, RemoteCityBoostSettings.Instance, runner,
            roundTimeModifier, guestSpawnRate);
    }
}
