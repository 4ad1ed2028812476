/*
 * Fake provider that holds at most one ad and plays it through a coroutine. LoadAd creates the ad
 * or reports one armed load failure. ShowAd does nothing unless an ad is held. Otherwise its
 * coroutine opens the ad, waits a frame, then either reports an armed show failure or grants the
 * reward, waits another frame and closes the ad. FailOnLoad and FailOnShow each arm a failure that
 * only the next attempt uses.
 */
using System;
using System.Collections;
using Lormero.Ads.Utils;

namespace Lormero.Ads.Core.Tests
{
    public class TestAdProvider : IAdProvider
    {
        readonly UniqueCoroutine coroutine;

        TestRewardedAd ad;

        bool failToShow;
        bool failToLoad;

        public bool IsShowing { get; set; }
        /// <summary>
        /// Ready exactly while an ad is held. A show failure, a close or ClearCache drops it.
        /// </summary>
        public bool IsReady => ad != null;

        public event Action<IRewardedAd> OnAdLoaded;
        public event Action<IRewardedAd, string> OnAdFailedToLoad;
        public event Action<IRewardedAd, string> OnAdFailedToShow;
        public event Action<IRewardedAd> OnAdOpening;
        public event Action<IRewardedAd> OnAdClosed;
        public event Action<IRewardedAd, IReward> OnUserEarnedReward;
        public event Action OnAdsPruned;

        public TestAdProvider(ICoroutineRunner runner)
        {
            coroutine = new UniqueCoroutine(runner);
        }

        public void LoadAd()
        {
            if (failToLoad)
            {
                // The failure event carries a new ad rather than the held one, and any ad loaded
                // earlier is kept.
                OnAdFailedToLoad?.Invoke(new TestRewardedAd(), "test fail to load");
                failToLoad = false;
                return;
            }

            ad = new TestRewardedAd();
            OnAdLoaded?.Invoke(ad);
        }

        public void ShowAd(string source, Action rewardedCallback)
        {
            if (!IsReady)
                return;

            coroutine.Start(WatchAdSteps(rewardedCallback));
        }

        public void FailOnLoad() => failToLoad = true;

        public void FailOnShow() => failToShow = true;

        private IEnumerator WatchAdSteps(Action rewardedCallback)
        {
            IsShowing = true;
            OnAdOpening?.Invoke(ad);

            yield return null;

            if (failToShow)
            {
                // The held ad is cleared before the event is raised, so handlers already see
                // IsReady as false.
                var add = ad;
                ad = null;
                OnAdFailedToShow?.Invoke(add, "test fail to show");
                failToShow = false;
                yield break;
            }

            // The callback runs before the reward event, one frame after opening.
            rewardedCallback();
            OnUserEarnedReward?.Invoke(ad, new AdReward("TestReward"));

            yield return null;

            IsShowing = false;

            // The ad is saved and cleared before OnAdClosed, so handlers see IsReady as false and
            // can load again.
            var closedAd = ad;
            ad = null;
            OnAdClosed?.Invoke(closedAd);
        }

        public void PruneExpiredAds(bool loadAds)
        {
            OnAdsPruned?.Invoke();
        }

        public void ClearCache() => ad = null;

        public void Dispose() => ClearCache();

        public System.Threading.Tasks.Task Initialize()
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
