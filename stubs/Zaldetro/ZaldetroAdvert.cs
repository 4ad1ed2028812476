// Stands in for the Zaldetro SDK's ads bridge: once initialised an ad is always ready; showing one raises
// AdEventShowSuccess, and after AdSeconds of game time AdEventClose (a reward video with rewarded = true).
// Every ad shown is kept in ZaldetroAdvert.Shown.
using System;
using System.Collections;
using System.Collections.Generic;
using static Zaldetro.Api.ZaldetroConstants;

namespace Zaldetro.Api
{
    public static class ZaldetroAdvert
    {
        public delegate void RewardVideoDelegate(AdEvent adEvent, bool rewarded);
        public delegate void InterstitialDelegate(AdEvent adEvent);

        public const float AdSeconds = 3f;
        public static readonly List<string> Shown = new List<string>();

        private static RewardVideoDelegate rewardVideoDelegate;
        private static InterstitialDelegate interstitialDelegate;
        private static bool initialized;
        private static bool showing;
        private static Runner runner;

        public static void initAdvert() => initialized = true;

        public static void SetRewardVideoDelegate(RewardVideoDelegate action) => rewardVideoDelegate = action;

        public static void SetInterstitialDelegate(InterstitialDelegate action) => interstitialDelegate = action;

        public static void LoadRewardVideo() => rewardVideoDelegate?.Invoke(initialized ? AdEvent.AdEventLoaded : AdEvent.AdEventLoadFail, false);

        public static void LoadInterstitialAd() => interstitialDelegate?.Invoke(initialized ? AdEvent.AdEventLoaded : AdEvent.AdEventLoadFail);

        public static bool VideoIsReady() => initialized && !Showing;

        public static bool InterstitialIsReady() => initialized && !Showing;

        // An ad still showing when the engine was torn down ended with its runner.
        private static bool Showing => showing && runner != null;

        public static void ShowRewardVideo(string placement)
        {
            if (!VideoIsReady())
            {
                rewardVideoDelegate?.Invoke(AdEvent.AdEventLoadFail, false);
                return;
            }
            Play("reward video " + placement, () => rewardVideoDelegate?.Invoke(AdEvent.AdEventShowSuccess, false),
                () => rewardVideoDelegate?.Invoke(AdEvent.AdEventClose, true));
        }

        public static void ShowInterstitialAd(bool fullScreen)
        {
            if (!InterstitialIsReady())
            {
                interstitialDelegate?.Invoke(AdEvent.AdEventLoadFail);
                return;
            }
            Play("interstitial", () => interstitialDelegate?.Invoke(AdEvent.AdEventShowSuccess),
                () => interstitialDelegate?.Invoke(AdEvent.AdEventClose));
        }

        private static void Play(string ad, Action shown, Action closed)
        {
            if (runner == null)
            {
                runner = new UnityEngine.GameObject("ZaldetroAdvert").AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(runner.gameObject);
            }
            showing = true;
            Shown.Add(ad);
            UnityEngine.Debug.Log($"ZaldetroAdvert: showing {ad}.");
            shown();
            runner.StartCoroutine(Finish(ad, closed));
        }

        private static IEnumerator Finish(string ad, Action closed)
        {
            yield return new UnityEngine.WaitForSeconds(AdSeconds);
            showing = false;
            UnityEngine.Debug.Log($"ZaldetroAdvert: {ad} finished.");
            closed();
        }

        private class Runner : UnityEngine.MonoBehaviour { }
    }
}
