using System;
using System.IO;
using System.Linq;
using Lormero.Host;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    public class OfferJobTests
    {
        /// <summary>
        /// A returning player's save: the tutorial is done and an idle reward was collected once.
        /// </summary>
        private const string TutorialDoneSave = "{'model':{'playerModel':{'iapData':{'pendingPurchases':[],'completePurchases':[]},'inventory':{'items':{}},'hardCurrency':{},'softCurrencyWallets':[]},"
            + "'analyticsModel':{'idleRewardInteractionCount':1},'gameSessionData':{'adPlacementsData':{'rewardedCount':[]},"
            + "'timedBoostManagerData':{'activeIncomeBoosts':[],'activeGuestRateBoosts':[],'activeRoundTimeBoosts':[],'activeGuestMovespeedBoosts':[]},"
            + "'questData':{'completedQuestIds':[]},'sportsCalendar':{},'noAdsData':{},'dailyRewardData':{},'achievementData':{'completedAchievementIds':[]},"
            + "'notificationPermissionData':{},'offerRepetitionProgress':{'repetitions':[],'interactions':[]},"
            + "'tutorial':{'main':{'completed':true},'dynamic':{'steps':[{'stepId':102,'completed':true},{'stepId':103,'completed':true},{'stepId':104,'completed':true},"
            + "{'stepId':105,'completed':true},{'stepId':106,'completed':true},{'stepId':107,'completed':true}]}}},'gameContextModels':[],'versionHistory':[],'version':{'major':1}}}";

        /// <summary>
        /// Writes the save (changed by the test's edit, if any) into a new data folder and starts the game on it.
        /// </summary>
        public static GameHost StartWithTutorialDone(Action<JObject> edit = null)
        {
            var save = JObject.Parse(TutorialDoneSave);
            edit?.Invoke((JObject)save["model"]);
            var folder = GameBoot.NewDataFolder();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, Persistence.GameSaveFileName), save.ToString());
            var host = GameBoot.Start(folder);
            Assert.True(GameSession.Current.TutorialModel.Completed);
            return host;
        }

        private static IWalletsProvider Wallets => GameSession.Current.Player.WalletsManager;
        private static OfferManager Offers => GameSession.Current.IAPManager.OfferManager;

        [Fact]
        public void TheDueDailyRewardShowsItsBadgeAndClaimingPaysItAndMovesTheStreak()
        {
            var yesterday = DateTime.Now.AddDays(-1).AddMinutes(1);
            var host = StartWithTutorialDone(save => save["gameSessionData"]["dailyRewardData"] = new JObject { ["LastRewardTime"] = yesterday, ["Streak"] = 2 });
            Assert.NotNull(GameHost.Find("lowerBadgeContainer/DailyRewardBadgeUIView(Clone)"));

            Assert.Null(host.Execute("click DailyRewardBadgeUIView(Clone)"));
            Assert.Null(host.Execute("click DailyRewardPopupUIView(Clone)/acceptButton"));

            Assert.Equal(Offers.DailyReward.Reward, Wallets.HardCurrencyWallet.Current);
            Assert.False(Offers.DailyReward.IsActive());
            host.Wait(2);
            Assert.Null(GameHost.Find("DailyRewardBadgeUIView(Clone)"));
            Assert.Null(GameHost.Find("DailyRewardPopupUIView(Clone)"));
            Assert.Equal(3, Persistence.GameSaveFile.Model.GameSessionData.DailyRewardData.Streak);
        }

        [Fact]
        public void TheDoubledDailyRewardGoesThroughTheAdStandIn()
        {
            var host = StartWithTutorialDone();
            host.Execute("click DailyRewardBadgeUIView(Clone)");
            Assert.Null(host.Execute("click DailyRewardPopupUIView(Clone)/adButton"));
            Assert.True(ApplicationSession.AdManager.IsShowing);
            Assert.Equal(0, Wallets.HardCurrencyWallet.Current);

            Assert.True(host.RunUntil(() => !ApplicationSession.AdManager.IsShowing, 10));
            Assert.Equal(1, GameSession.Current.Analytics.TotalAdsWatched);
            Assert.Equal(1, Persistence.GameSaveFile.Model.GameSessionData.AdPlacementsData.GetRewardedCount(AdSource.DailyReward));
            Assert.Equal(2 * Offers.DailyReward.Reward, Wallets.HardCurrencyWallet.Current);
            Assert.False(Offers.DailyReward.IsActive());
        }

        [Fact]
        public void AnAdEndingAfterTheSameDaysClaimPaysNothingMore()
        {
            var host = StartWithTutorialDone();
            host.Execute("click DailyRewardBadgeUIView(Clone)");
            host.Execute("click DailyRewardPopupUIView(Clone)/adButton");
            Assert.Null(host.Execute("click DailyRewardPopupUIView(Clone)/acceptButton"));

            Assert.True(host.RunUntil(() => !ApplicationSession.AdManager.IsShowing, 10));
            Assert.Equal(Offers.DailyReward.Reward, Wallets.HardCurrencyWallet.Current);
        }
    }
}
