/*
 * Ad object used by the dummy providers. It is always loaded and never expires, and showing it
 * does nothing. ApplyReward runs the callback given at construction, not the one passed to
 * ShowWithSource.
 */
using System;

namespace Lormero.Ads.Core
{
    public class DummyRewardedAd : IRewardedAd
    {
        private readonly Action rewardedCallback;

        public bool IsBackfill => false;
        public string AdUnitId => "DummyTestAd";
        public string Source { get; }
        public bool Expired => false;

        public DummyRewardedAd(string source, Action rewardedCallback)
        {
            Source = source;
            this.rewardedCallback = rewardedCallback;
        }

        public string MediationAdapterClassName() => "DummyTestAd";
        /// <summary>
        /// Throws if the ad was constructed with a null callback.
        /// </summary>
        public void ApplyReward() => rewardedCallback.Invoke();
         public bool IsLoaded() => true;
        public void ShowWithSource(string source, Action rewardedCallback) { }
    }
}
