/*
 * Builds an AdManager whose default provider is the Admob provider, given the shared coroutine
 * runner, the connection verifier and the AdUnitIdDatabase asset. The same runner is passed on for
 * dummy and no-ads providers created later.
 */
using Lormero.Ads.Utils;

namespace Lormero.Ads.Core
{
    public static class AdManagerFactory
    {
        public static AdManager Create(IPausableSession session, ILocalAdsAnalytics localAnalytics, IRemoteAdsAnalytics remoteAnalytics, IAdsAnalyticsSettings settings, IConnectionVerifier connectionVerifier, IAppTrackingTransparencyModel att)
        {
            var runner = CoroutineRunner.Instance;
            var defaultProvider = new AdmobAdProvider(runner, connectionVerifier, AdUnitIdDatabase.Instance);
            var adManager = new AdManager(session, defaultProvider, localAnalytics, remoteAnalytics, settings, runner, att);

            return adManager;
        }
    }
}
