/*
 * Simulates a rewarded ad without any network. Each show creates a DummyRewardedAd and plays the
 * opening, reward and close callbacks one frame apart on the runner. The provider always reports
 * ready, and loading, pruning and disposal do nothing.
 */
using System;
using System.Collections;
using System.Threading.Tasks;
using Lormero.Ads.Utils;
using UnityEngine;

namespace Lormero.Ads.Core
{
    public class DummyAdProvider : IAdProvider, IDisposable
    {
        private static readonly IReward dummyReward = new AdReward("DummyAd");

        public event Action<IRewardedAd> OnAdLoaded;
        public event Action<IRewardedAd, string> OnAdFailedToLoad;
        public event Action<IRewardedAd, string> OnAdFailedToShow;
        public event Action<IRewardedAd> OnAdOpening;
        public event Action<IRewardedAd> OnAdClosed;
        public event Action<IRewardedAd, IReward> OnUserEarnedReward;

        public bool IsShowing { get; private set; }
        public bool IsReady => true;


        private readonly ICoroutineRunner runner;


        public DummyAdProvider(ICoroutineRunner runner)
        {
            this.runner = runner;
        }


        public void LoadAd()
        {
        }

        public void ShowAd(string source, Action rewardedCallback)
        {
            IRewardedAd ad = new DummyRewardedAd(source, rewardedCallback);
            runner.StartCoroutine(ShowRoutine(ad));
        }


        /// <summary>
        /// Frame one sets IsShowing and raises opening, frame two clears IsShowing and raises the
        /// reward, and frame three raises closed. IsShowing is false again before the close event.
        /// </summary>
        private IEnumerator ShowRoutine(IRewardedAd ad)
        {
            yield return null;
            IsShowing = true;
            // Events are raised without a null check, so a subscriber such as AdManager must be
            // attached before ShowAd.
            OnAdOpening.Invoke(ad);

            yield return null;
            IsShowing = false;
            OnUserEarnedReward.Invoke(ad, dummyReward);

            yield return null;
            OnAdClosed.Invoke(ad);
        }


        public void PruneExpiredAds(bool loadAds)
        {
        }


        public void Dispose()
        {
        }


        public Task Initialize() => Task.CompletedTask;
    }
}
