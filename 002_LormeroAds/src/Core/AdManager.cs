/*
 * Fronts whichever ad provider is active, forwarding load and show requests and turning the
 * provider's callbacks into availability, start and finish events plus local and remote analytics.
 * Loads are held back while tracking consent is undefined and replayed after the consent status
 * changes. Providers can be swapped at runtime between the default, a dummy and a no-ads provider.
 * Each swap disposes the old one, then subscribes to and initializes the new one. The pause
 * session drives pruning of expired ads on resume.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Lormero.Ads.Utils;
using UnityEngine;

namespace Lormero.Ads.Core
{
    public interface IAdManager
    {
        event Action<bool> OnAvailabilityChanged;
        event Action OnAdStart;
        event Action OnAdFinish;


        bool IsShowing { get; }
        bool IsReady { get; }
        bool IsNoAdsProvider { get; }


        void UpdateLocalAnalyticsInstance(ILocalAdsAnalytics localAnalytics);

        Task Initialize();
        void LoadAd();
        void ShowAd(string source, Action resultCallback);

        void SetDummyProvider();
        void SetNoAdsProvider();
        void SetDefaultProvider();
    }


    public class AdManager : IAdManager, IDisposable
    {
        private readonly IPausableSession session;
        private readonly IAdProvider defaultProvider;
        private readonly IRemoteAdsAnalytics remoteAnalytics;
        private readonly IAdsAnalyticsSettings settings;
        private readonly ICoroutineRunner runner;
        private readonly IAppTrackingTransparencyModel att;

        private ILocalAdsAnalytics localAnalytics;
        private IAdProvider adProvider;
        /// <summary>
        /// Set when LoadAd runs before consent is defined, and read and cleared by the ATT status
        /// handler, so at most one deferred load is replayed however many calls were deferred.
        /// </summary>
        private bool loadPending;


        public event Action<bool> OnAvailabilityChanged;
        public event Action OnAdStart;
        public event Action OnAdFinish;

        public bool IsShowing => adProvider.IsShowing;
        public bool IsReady => adProvider.IsReady;
        /// <summary>
        /// This is a type test. NoAdsProvider derives from DummyAdProvider, so a plain dummy
        /// provider reports false.
        /// </summary>
        public bool IsNoAdsProvider => adProvider is NoAdsProvider;


        public AdManager(IPausableSession session, IAdProvider defaultProvider, ILocalAdsAnalytics localAnalytics, IRemoteAdsAnalytics remoteAnalytics, IAdsAnalyticsSettings settings, ICoroutineRunner runner, IAppTrackingTransparencyModel att)
        {
            this.session = session;
            this.remoteAnalytics = remoteAnalytics;
            this.settings = settings;
            this.defaultProvider = defaultProvider;

            // Starts on the default provider.
            adProvider = defaultProvider;
            this.localAnalytics = localAnalytics;
            this.att = att;
            this.runner = runner;

            session.OnPause += OnApplicationPause;
        }


        public void UpdateLocalAnalyticsInstance(ILocalAdsAnalytics localAnalytics)
        {
            this.localAnalytics = localAnalytics;
        }


        public Task Initialize()
        {
            // Subscribes only while consent is still undefined. The handler removes itself after
            // the first status change, so later changes are ignored.
            if (!att.IsConsentDefined)
            {
                att.OnPermissionStatusChanged += HandleATTPermissionStatusChanged;
            }

            // Returns the provider's initialization task, which ends with a LoadAd that may itself
            // be deferred by the consent check.
            return InitializeProvider(adProvider);
        }


        private void HandleATTPermissionStatusChanged(bool hasPermission)
        {
            att.OnPermissionStatusChanged -= HandleATTPermissionStatusChanged;

            if (loadPending)
            {
                LoadAd();
            }

            loadPending = false;
        }


        public void LoadAd()
        {
            // While consent is undefined, no provider load is made. The request is remembered and
            // replayed by HandleATTPermissionStatusChanged.
            if (!att.IsConsentDefined)
            {
                loadPending = true;
                return;
            }

            adProvider.LoadAd();
        }


        public void ShowAd(string source, Action resultCallback)
        {
            // A second show while one is in progress is logged and dropped, and resultCallback is
            // not invoked.
            if (IsShowing)
            {
                Debug.Log($"[AdProvider:{adProvider.GetType()}] Ad show fail. Ad is already showing.");
                return;
            }

            Debug.Log($"[AdProvider:{adProvider.GetType()}] Show ad Requested. IsReady? " + adProvider.IsReady);

            adProvider.ShowAd(source, resultCallback);
        }


        public void SetDummyProvider()
        {
            // Disposes the outgoing provider first, then subscribes to and initializes the new
            // one. The returned task is not awaited, so this method returns before initialization
            // and the follow-up load complete.
            adProvider.Dispose();
            adProvider = new DummyAdProvider(runner);
            InitializeProvider(adProvider);
        }


        public void SetNoAdsProvider()
        {
            adProvider.Dispose();
            adProvider = new NoAdsProvider(runner);
            InitializeProvider(adProvider);
        }


        public void SetDefaultProvider()
        {
            adProvider.Dispose();
            // The default provider is the same instance passed to the constructor, so it is
            // disposed and initialized again rather than recreated.
            adProvider = defaultProvider;
            InitializeProvider(adProvider);
        }


        private async Task InitializeProvider(IAdProvider provider)
        {
            // Handlers are removed before being added, so re-initializing the same provider
            // keeps a single subscription.
            provider.OnAdLoaded -= OnAdLoaded;
            provider.OnAdFailedToLoad -= OnAdFailedToLoad;
            provider.OnAdOpening -= OnAdOpen;
            provider.OnAdFailedToShow -= OnAdFailedToShow;
            provider.OnUserEarnedReward -= OnAdRewarded;
            provider.OnAdClosed -= OnAdClosed;
            provider.OnAdLoaded += OnAdLoaded;
            provider.OnAdFailedToLoad += OnAdFailedToLoad;
            provider.OnAdOpening += OnAdOpen;
            provider.OnAdFailedToShow += OnAdFailedToShow;
            provider.OnUserEarnedReward += OnAdRewarded;
            provider.OnAdClosed += OnAdClosed;

            // The load follows initialization, so a provider is not asked to load before its
            // Initialize task completes.
            await provider.Initialize();

            LoadAd();
        }


        private void OnAdLoaded(IRewardedAd ad)
        {
            OnAvailabilityChanged?.Invoke(IsReady);
        }


        private void OnAdFailedToLoad(IRewardedAd ad, string message)
        {
            Debug.LogError($"[AdProvider:{adProvider.GetType()}] Failed to load ad. {ad.MediationAdapterClassName()}: {message}");

            OnAvailabilityChanged?.Invoke(IsReady);
        }


        private void OnAdOpen(IRewardedAd ad)
        {
            // Dummy ads, which the dummy and no-ads providers create, are kept out of remote
            // analytics here and in the fail and reward handlers.
            if (ad is not DummyRewardedAd)
            {
                remoteAnalytics.AdStarted(ad.MediationAdapterClassName(), ad.Source);
            }

            OnAdStart?.Invoke();
        }


        private void OnAdFailedToShow(IRewardedAd ad, string message)
        {
            if (ad is not DummyRewardedAd)
            {
                remoteAnalytics.AdFail(ad.MediationAdapterClassName(), message);
            }

            Debug.LogError($"[AdProvider:{adProvider.GetType()}] Failed to show ad. {ad.MediationAdapterClassName()}: {message}");

            OnAvailabilityChanged?.Invoke(IsReady);
        }


        private void OnAdRewarded(IRewardedAd ad, IReward e)
        {
            HandleAdRewardedCallback(ad);
        }


        private void OnAdClosed(IRewardedAd ad)
        {
            // Availability is announced before OnAdFinish, and a new load is requested afterwards.
            // The Admob provider also requests a load after raising OnAdClosed.
            OnAvailabilityChanged?.Invoke(IsReady);
            OnAdFinish?.Invoke();
            LoadAd();
        }


        private void HandleAdRewardedCallback(IRewardedAd ad)
        {
            // OnAdWatched runs before TotalAdsWatched is read, so the milestone check sees the
            // count as OnAdWatched leaves it. For example, if AdsToNotify holds 10 and the count
            // reads 10, AdsWatched(10) is sent before AdRewarded; at 11, only AdRewarded is sent.
            localAnalytics.OnAdWatched();

            if (ad is not DummyRewardedAd)
            {
                var totalAdsWatched = localAnalytics.TotalAdsWatched;

                if (settings.AdsToNotify.Contains(totalAdsWatched))
                {
                    remoteAnalytics.AdsWatched(totalAdsWatched);
                }

                remoteAnalytics.AdRewarded(ad.MediationAdapterClassName(), ad.Source);
            }

            // The reward is applied last, after analytics, and for dummy ads too.
            ad.ApplyReward();
        }


        private void OnApplicationPause(bool paused)
        {
            // Only resume is handled: expired ads are dropped and a reload is requested.
            if (!paused)
            {
                adProvider.PruneExpiredAds(true);
            }
        }


        public void Dispose()
        {
            session.OnPause -= OnApplicationPause;
            // Only the current provider is disposed. If another provider is active, the default
            // provider is not disposed here.
            adProvider.Dispose();
        }
    }
}
