/*
 * Remote ad analytics for tests. Each call is raised again as an event with the same arguments, so
 * a test can subscribe and check what was reported. Nothing is stored, so calls made before a test
 * subscribes are lost.
 */
using System;

namespace Lormero.Ads.Core.Tests
{
    public class TestRemoteAnalytics : IRemoteAdsAnalytics
    {
        public event Action<string, string> OnAdFail;
        public event Action<string, string> OnAdRewarded;
        public event Action<string, string> OnAdStarted;
        public event Action<int> OnAdsWatched;

        public void AdFail(string adNetwork, string description)
        {
            OnAdFail?.Invoke(adNetwork, description);
        }

        public void AdRewarded(string adNetwork, string source)
        {
            OnAdRewarded?.Invoke(adNetwork, source);
        }

        public void AdStarted(string adNetwork, string source)
        {
            OnAdStarted?.Invoke(adNetwork, source);
        }

        public void AdsWatched(int count)
        {
            OnAdsWatched?.Invoke(count);
        }
    }
}
