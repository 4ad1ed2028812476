/*
 * Declares the remote analytics calls for ads: a watched total, and start, reward and failure
 * reports.
 */
using UnityEngine;

namespace Lormero.Ads.Core
{
    public interface IRemoteAdsAnalytics
    {
        void AdsWatched(int count);
        void AdStarted(string adNetwork, string source);
        void AdRewarded(string adNetwork, string source);
        void AdFail(string adNetwork, string description);
    }
}
