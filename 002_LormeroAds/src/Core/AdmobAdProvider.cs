/*
 * Holds rewarded ads in a pool plus an optional backfill ad, and answers readiness and show
 * requests from whichever is loaded. Expiry pruning runs before readiness checks and shows, and
 * any pruned ad resets the retry cooldown. Loads and reconnections also reset the cooldown, and
 * closes and reconnections request a new load. Load and close callbacks pass through
 * MainThread.Schedule before their events are raised, and loading and pruning are skipped until
 * the provider is marked initialized.
 */
using Lormero.Ads.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Lormero.Ads.Core
{
    public class AdmobAdProvider : IAdProvider, IDisposable
    {
        /// <summary>
        /// Sixty seconds of cooldown after three retries, handed to AdCooldown.
        /// </summary>
        private const int RETRY_COOLDOWN = 60;
        private const int MAX_RETRIES = 3;
        private const int AD_POOL_SIZE = 1;
        private const int SUPPORT_POOL_SIZE = 0;

        public event Action<IRewardedAd> OnAdLoaded;
        public event Action<IRewardedAd, string> OnAdFailedToLoad;
        public event Action<IRewardedAd, string> OnAdFailedToShow;
        public event Action<IRewardedAd> OnAdOpening;
        public event Action<IRewardedAd> OnAdClosed;
        public event Action<IRewardedAd, IReward> OnUserEarnedReward;

        public bool IsShowing { get; private set; }
        public bool IsReady
        {
            get
            {
                if (!initialized)
                    return false;

                // Prunes without loading, so reading IsReady never starts a load.
                PruneExpiredAds(false);

                return adPool.Exists(x => x.IsLoaded())
                    || (backfill != null && backfill.IsLoaded());
            }
        }

        private readonly AdCooldown cooldown;
        private readonly ICoroutineRunner runner;
        private readonly IConnectionVerifier connectionVerifier;
        private readonly IAdUnitProvider adUnitProvider;
        private readonly List<IRewardedAd> adPool = new List<IRewardedAd>(AD_POOL_SIZE);

        private bool showingCustom;
        private bool initialized;
        private IRewardedAd backfill;

        private string BackFillUnitId => adUnitProvider.CurrentBackFillUnitId;
        private string MainUnitId => adUnitProvider.CurrentMainUnitId;
        private string SupportUnitId => adUnitProvider.CurrentSupportUnitId;


        public AdmobAdProvider(ICoroutineRunner runner, IConnectionVerifier connectionVerifier, IAdUnitProvider adUnitProvider)
        {
            this.runner = runner;
            this.connectionVerifier = connectionVerifier;
            this.adUnitProvider = adUnitProvider;

            cooldown = new AdCooldown(runner, MAX_RETRIES, RETRY_COOLDOWN);
        }


        public Task Initialize() => null;


        public void LoadAd()
        {
            if (!initialized)
            {
                Debug.LogError("[AdProvider: AdmobAdProvider] Attempting to load ad before initialization");
                return;
            }

            // Loads are skipped while offline. OnConnectionStatusChange requests one when the
            // connection returns.
            if (!connectionVerifier.HasConnection)
                return;

            if (showingCustom)
                return;
        }


        public void ShowAd(string source, Action rewardedCallback)
        {
            // Pruning here also requests a load, before a loaded ad is picked.
            PruneExpiredAds(true);

            // The ad is null when neither a pooled ad nor the backfill is loaded, so callers should
            // check IsReady first.
            var ad = adPool.Find(x => x.IsLoaded())
                ?? (backfill != null && backfill.IsLoaded() ? backfill : null);

            // A loaded pooled ad is taken before the backfill. IsShowing is set before the show
            // call and cleared only in HandleAdClosed.
            IsShowing = true;
            ad.ShowWithSource(source, rewardedCallback);
        }


        public void ShowCustom(string adUnitId)
        {
        }


        public void PruneExpiredAds(bool loadAds)
        {
            if (!initialized)
                return;

            // An expired backfill is dropped and the cooldown reset, so the retry count starts
            // over for its replacement.
            if (backfill?.Expired == true)
            {
                backfill = null;
                cooldown.Reset();
            }

            // RemoveAll returns the number removed. One or more expired pool ads reset the
            // cooldown once.
            if (adPool.RemoveAll(x => x.Expired) > 0)
            {
                cooldown.Reset();
            }

            if (loadAds)
            {
                LoadAd();
            }
        }


        private void HandleAdLoaded(IRewardedAd ad)
        {
            Debug.Log($"[AdProvider: AdmobAdProvider] loaded complete");

            // MainThread.Schedule runs the action at once on the Unity thread; otherwise it queues
            // the action for MainThread's next Update, so these listeners run on the main thread.
            MainThread.Schedule(() => 
            {
                cooldown.Reset();

                OnAdLoaded?.Invoke(ad);
            });
        }


        private void HandleAdOpening(IRewardedAd ad)
        {
        }


        private void HandleAdClosed(IRewardedAd ad)
        {
            Debug.Log($"[AdProvider: AdmobAdProvider] ad closed");

            MainThread.Schedule(() => 
            {
                // IsShowing is cleared before OnAdClosed, so listeners that read IsReady or
                // IsShowing see the show as over.
                IsShowing = false;
                OnAdClosed?.Invoke(ad);
                LoadAd();
            });
        }


        private void OnConnectionStatusChange(bool status) // Invoked from a Unity coroutine
        {
            // Only reconnection acts: retries are cleared and a load is requested. Losing the
            // connection does nothing here.
            if (status)
            {
                cooldown.Reset();
                LoadAd();
            }
        }

        private string UnitIdToName(string id)
        {
            // Checks main, then support, then backfill, so if two unit ids are equal the first
            // name wins. An id matching none throws NotImplementedException.
            if (id == MainUnitId)
                return "MainUnitId";
            else if (id == SupportUnitId)
                return "SupportUnitId";
            else if (id == BackFillUnitId)
                return "BackFillUnitId";
            else
                throw new NotImplementedException();
        }


        public void Dispose()
        {
            connectionVerifier.OnConnectionStatusChanged -= OnConnectionStatusChange;
        }
    }
}
