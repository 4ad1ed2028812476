#pragma warning disable CS0067
using System;
using System.Collections.Generic;
using Lormero.Ads.Core;
using Lormero.Ads.Core.Tests;
using Lormero.Notifications;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    /// <summary>
    /// The engine collection makes xUnit run these tests one at a time alongside the other classes
    /// in that collection, since the engine stubs keep static state.
    /// </summary>
    [Collection("engine")]
    public class AdsTests
    {
        /// <summary>
        /// Steps frames of `frame` seconds while their float sum stays below `seconds`, so game
        /// time advances by at least `seconds`; Run(0.5f) is about five 0.1-second frames.
        /// </summary>
        private static void Run(float seconds, float frame = 0.1f)
        {
            for (float t = 0; t < seconds; t += frame)
            {
                PlayerLoop.Step(frame);
            }
        }

        [Fact]
        public void ProvidersAreReadyAndAShownAdRewardsWithItsEvents()
        {
            PlayerLoop.Reset();
            var runner = new GameObject("runner").AddComponent<CoroutineRunner>();
            var local = new TestLocalAdsAnalytics();
            // The dummy provider and the manager share one runner, so the same Run frames advance
            // both.
            var manager = new Lormero.Ads.Core.AdManager(new TestPausableSession(), new DummyAdProvider(runner), local, new TestRemoteAnalytics(),
                new TestAdsAnalyticsSettings(), runner, new TestAppTrackingTransparencyModel());
            var availability = new List<bool>();
            int starts = 0, finishes = 0, rewards = 0;
            manager.OnAvailabilityChanged += availability.Add;
            manager.OnAdStart += () => starts++;
            manager.OnAdFinish += () => finishes++;
            // Initialize returns a task, and Wait blocks until it completes, so readiness can be
            // asserted straight after.
            manager.Initialize().Wait();

            Assert.True(manager.IsReady);
            Assert.False(manager.IsNoAdsProvider);

            manager.ShowAd("bonus_vip", () => rewards++);
            Run(0.5f);
            // Half a second of frames is enough for the dummy ad to start, reward once, finish,
            // and be counted once by the local analytics.
            Assert.Equal((1, 1, 1, 1), (starts, rewards, finishes, local.TotalAdsWatched));
            // Availability changed only once, to true, across both initialisation and the shown
            // ad.
            Assert.Equal(new[] { true }, availability);

            // After the switch to the no-ads provider the manager stays ready, ShowAd still runs
            // the reward callback, and nothing is left showing.
            manager.SetNoAdsProvider();
            Assert.True(manager.IsNoAdsProvider);
            Assert.True(manager.IsReady);
            manager.ShowAd("double_coin", () => rewards++);
            Run(0.5f);
            Assert.Equal(2, rewards);
            Assert.False(manager.IsShowing);
        }

        private class PlacementSettings : IAdPlacementSettings
        {
            public event Action OnUpdate;
            public float StartingCooldown => 5;
            public float AutoDismiss => 10;
            public float DismissCooldown => 15;
            public float AcceptCooldown => 20;
            public int FreeAmount => 10;
        }

        private class NoAds : INoAdsModel
        {
            public event Action<string> OnPurchased;
            public event Action<string> OnPurchaseStarted;
            public event Action OnBadgeShow;
            public event Action OnBadgeHide;
            public event Action OnPopupShow;
            public event Action OnPopupHide;
            public OfferBadgeId Id => default(OfferBadgeId);
            public int Priority => 0;
            public bool AllActive => false;
            public float ActiveCooldownMultiplier => 1;
            public float CooldownMultiplier => 1;
            public bool IsActive() => false;
            public bool IsActive(string id) => false;
            public void AcceptOffer(string id) { }
            public void EvaluateBadgeState() { }
            public void Interact() { }
            public void DismissOffer() { }
            public void Dispose() { }
        }

        private class Placement : BaseAdPlacementModel
        {
            public Placement(AdPlacementsData data, ICoroutineRunner runner) : base(data, new NoAds(), new global::Analytics(new AnalyticsData()), null, new PlacementSettings(), runner) { }
            public override AdSource Id => AdSource.CityBoost;
        }

        [Fact]
        public void CyclicPlacementIsOfferedAgainAfterItsCooldowns()
        {
            PlayerLoop.Reset();
            var placement = new Placement(new AdPlacementsData(), new GameObject("runner").AddComponent<CoroutineRunner>());
            int available = 0, ended = 0, rewarded = 0;
            placement.OnOfferAvailable += () => available++;
            placement.OnOfferEnd += () => ended++;
            placement.OnRewardGranted += () => rewarded++;
            // The timings come from PlacementSettings: the first offer appears after the 5 s
            // starting cooldown, the next 20 s after an accept, an offer left alone dismisses
            // itself after 10 s, and it returns 15 s after that.
            placement.Initialize();

            Run(4.5f);
            // At 4.5 s the 5 s starting cooldown has not passed; one more second passes it, so
            // exactly one offer has appeared.
            Assert.Equal(0, available);
            Run(1);
            Assert.Equal(1, available);
            Assert.True(placement.Visible);

            placement.Interact();
            // Interact followed by AcceptOffer ends the offer, grants the reward and counts one
            // use straight away, without any frames being stepped.
            placement.AcceptOffer();
            Assert.Equal((1, 1, 1), (ended, rewarded, placement.UseCount));
            Assert.False(placement.Visible);

            Run(19);
            // At 19 s after the accept, the 20 s accept cooldown has not passed; at 20.5 s it has,
            // and the second offer appears.
            Assert.Equal(1, available);
            Run(1.5f);
            Assert.Equal(2, available);

            // Left alone, the offer dismisses itself and comes back after the dismiss cooldown.
            Run(10.5f);
            // The offer passed its 10 s auto-dismiss 10.5 s after it appeared.
            Assert.Equal(2, ended);
            Run(15.5f);
            // Another 15.5 s passes the 15 s dismiss cooldown, which brings the third offer.
            Assert.Equal(3, available);
            placement.Dispose();
        }

        [Fact]
        public void LocalNotificationsMoveIntoAllowedHoursWithTheirSpacing()
        {
            // The expectations below show an allowed window of 08:00 to 22:00, a five-minute
            // minimum delay and fifteen-minute spacing.
            var scheduler = new LocalNotificationScheduler(8, 22, TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(15));
            var none = new TimeSpan[0];

            // 23:00 moves to 08:00 the next day; 03:00 to 08:00 the same day.
            var evening = new DateTime(2026, 3, 1, 21, 0, 0);
            Assert.Equal(TimeSpan.FromHours(11), scheduler.GetNextAvailableTime(TimeSpan.FromHours(2), evening, none));
            var night = new DateTime(2026, 3, 1, 1, 0, 0);
            Assert.Equal(TimeSpan.FromHours(7), scheduler.GetNextAvailableTime(TimeSpan.FromHours(2), night, none));
            // Past a month's end, or more than a day ahead, the target's own day at 08:00.
            Assert.Equal(TimeSpan.FromHours(11), scheduler.GetNextAvailableTime(TimeSpan.FromHours(5), new DateTime(2026, 3, 31, 21, 0, 0), none));
            // 01:00 plus 25 h is 02:00 the next day, which moves to 08:00 that day, 31 h after
            // 01:00.
            Assert.Equal(TimeSpan.FromHours(31), scheduler.GetNextAvailableTime(TimeSpan.FromHours(25), night, none));

            var noon = new DateTime(2026, 3, 1, 12, 0, 0);
            // Noon plus 1 h is 13:00, inside the allowed hours and clear of others, so the delay
            // is unchanged.
            Assert.Equal(TimeSpan.FromHours(1), scheduler.GetNextAvailableTime(TimeSpan.FromHours(1), noon, none));
            // A one-minute delay is below the five-minute minimum, so five minutes is returned.
            Assert.Equal(TimeSpan.FromMinutes(5), scheduler.GetNextAvailableTime(TimeSpan.FromMinutes(1), noon, none));

            // A notification within the spacing of others goes one interval after the last of them.
            var scheduled = new[] { TimeSpan.FromMinutes(65), TimeSpan.FromMinutes(75) };
            // 60 minutes lies within 15 minutes of the one at 65, so the result is 75 + 15 = 90
            // minutes.
            Assert.Equal(TimeSpan.FromMinutes(90), scheduler.GetNextAvailableTime(TimeSpan.FromHours(1), noon, scheduled));

            // Pushed past 22:00 by the minimum delay, or by the gap, it moves to 08:00 the next day,
            // where the gap still holds.
            Assert.Equal(new TimeSpan(10, 2, 0), scheduler.GetNextAvailableTime(TimeSpan.FromMinutes(1), new DateTime(2026, 3, 1, 21, 58, 0), none));
            var lateScheduled = new[] { TimeSpan.FromMinutes(57), new TimeSpan(11, 5, 0) };
            // 21:00 plus 55 minutes is 21:55, which is near 21:57, so it is pushed to 22:12; past
            // 22:00 it goes to 08:00 the next day, which is near 08:05, so it ends at 08:20, 11 h
            // 20 min after 21:00.
            Assert.Equal(new TimeSpan(11, 20, 0), scheduler.GetNextAvailableTime(TimeSpan.FromMinutes(55), evening, lateScheduled));
        }
    }
}
