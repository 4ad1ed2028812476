/*
 * Rewarded ad for tests with settable identity fields. ApplyReward only raises OnRewardApplied,
 * IsLoaded returns IsLoadedOverride, and the adapter name is a fixed string.
 */
using System;

namespace Lormero.Ads.Core.Tests
{
    public class TestRewardedAd : IRewardedAd
    {
        public event Action OnRewardApplied;

        public bool IsBackfill { get; set; }
        public string AdUnitId { get; set; }
        public string Source { get; set; }

        /// <summary>
        /// Reading Expired throws, and so does calling ShowWithSource.
        /// </summary>
        public bool Expired => throw new NotImplementedException();
        public bool IsLoadedOverride { get; set; }

        public void ApplyReward()
        {
            OnRewardApplied?.Invoke();
        }

        public string MediationAdapterClassName()
        {
            return "Test Mediation Adapter";
        }

        public bool IsLoaded()
        {
            return IsLoadedOverride;
        }

        public void ShowWithSource(string source, Action rewardedCallback)
        {
            throw new NotImplementedException();
        }
    }
}
