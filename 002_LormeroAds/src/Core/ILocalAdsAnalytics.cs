/*
 * Declares a local tally of watched ads, reported through OnAdWatched.
 */
using UnityEngine;

namespace Lormero.Ads.Core
{
    public interface ILocalAdsAnalytics
    {
        int TotalAdsWatched { get; }

        void OnAdWatched();
    }
}
