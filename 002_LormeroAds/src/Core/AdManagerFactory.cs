using Lormero.Ads.Utils;

namespace Lormero.Ads.Core
{
    public static class AdManagerFactory
    {
        public static AdManager Create(IPausableSession session, ILocalAdsAnalytics localAnalytics, IRemoteAdsAnalytics remoteAnalytics, IAdsAnalyticsSettings settings, IConnectionVerifier connectionVerifier, IAppTrackingTransparencyModel att)
        {
            var runner = CoroutineRunner.Instance;
            // The constructed provider is not kept; the manager receives null as its default
            // provider.
            new AdmobAdProvider(runner, connectionVerifier, AdUnitIdDatabase.Instance);
            var adManager = new AdManager(session, null, localAnalytics, remoteAnalytics, settings, runner, att);

            return adManager;
        }
    }
}
