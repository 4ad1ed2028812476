/*
 * Declares the contracts for rewarded ads: an ad that can be shown and can grant its reward, the
 * reward it reports, and a disposable provider that loads and shows ads. The provider reports each
 * stage through events, from load or load failure through opening and reward to close or show
 * failure.
 */
using System;
using System.Threading.Tasks;

namespace Lormero.Ads.Core
{
    public interface IRewardedAd
    {
        bool IsBackfill { get; }
        string AdUnitId { get; }
        string Source { get; }

        bool Expired { get; }
        string MediationAdapterClassName();
        bool IsLoaded();
        void ApplyReward();
        void ShowWithSource(string source, Action rewardedCallback);
    }

    public interface IReward
    {
        string Type { get; }
        double Amount { get; }
    }

    public interface IAdProvider : IDisposable
    {
        #region EVENTS

        event Action<IRewardedAd> OnAdLoaded;
        event Action<IRewardedAd, string> OnAdFailedToLoad;
        event Action<IRewardedAd, string> OnAdFailedToShow;
        event Action<IRewardedAd> OnAdOpening;
        event Action<IRewardedAd> OnAdClosed;
        event Action<IRewardedAd, IReward> OnUserEarnedReward;

        #endregion

        bool IsShowing { get; }
        bool IsReady { get; }

        Task Initialize();
        void LoadAd();
        void ShowAd(string source, Action rewardedCallback);
        /// <summary>
        /// The flag tells the implementation whether to load ads after pruning.
        /// </summary>
        void PruneExpiredAds(bool loadAds);
    }
}
