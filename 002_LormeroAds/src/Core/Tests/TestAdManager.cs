/*
 * Scripted IAdManager for tests. Tests set IsReady, IsShowing, IsNoAdsProvider and IsFail
 * directly, and extra events report each Initialize, LoadAd and ShowAd call. ShowAd marks the
 * manager as showing, raises the start event and calls the callback at once. RaiseAdFinish ends
 * the show.
 */
using System;
using System.Threading.Tasks;

namespace Lormero.Ads.Core.Tests
{
    public class TestAdManager : IAdManager
    {
        /// <summary>
        /// Subscriptions are discarded, so availability handlers never run.
        /// </summary>
        public event Action<bool> OnAvailabilityChanged
        {
            add
            {
            }
            remove
            {
            }
        }

        public event Action OnAdStart;
        public event Action OnAdFinish;
        public event Action OnInitialize;
        public event Action OnLoadAd;
        public event Action<string> OnShowAd;

        public bool IsShowing { get; set; }
        public bool IsReady { get; set; }
        public bool IsNoAdsProvider { get; set; }
        public bool IsFail { get; set; }

        public void UpdateLocalAnalyticsInstance(ILocalAdsAnalytics localAnalytics)
        {
        }

        public Task Initialize()
        {
            OnInitialize?.Invoke();
            return Task.CompletedTask;
        }

        public void LoadAd()
        {
            IsReady = true;
            OnLoadAd?.Invoke();
        }

        public void SetDefaultProvider()
        {
            IsNoAdsProvider = false;
        }

        public void SetDummyProvider()
        {
            IsNoAdsProvider = false;
        }

        public void SetNoAdsProvider()
        {
            IsNoAdsProvider = true;
        }

        public void ShowAd(string source, Action resultCallback)
        {
            // With IsFail set, ShowAd does nothing: it raises no event and does not call the
            // callback.
            if (IsFail) return;
            
            IsShowing = true;
            OnShowAd?.Invoke(source);
            OnAdStart?.Invoke();
            // The callback runs at once, before any finish. IsShowing stays true until a test
            // calls RaiseAdFinish.
            resultCallback();
        }

        public void RaiseAdFinish()
        {
            IsShowing = false;
            OnAdFinish?.Invoke();
        }
    }
}
