using System;
using System.IO;
using System.Linq;
using Lormero.Host;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Lormero.Tests
{
    public class OfferJobTests
    {
        /// <summary>
        /// A save whose tutorial is done, written into the data folder before the start.
        /// </summary>
        public const string TutorialDoneSave = "{\"model\":{\"playerModel\":{\"iapData\":{\"pendingPurchases\":[],\"completePurchases\":[]},\"inventory\":{\"items\":{}},\"hardCurrency\":{},\"softCurrencyWallets\":[]},\"analyticsModel\":{},\"gameSessionData\":{\"adPlacementsData\":{\"rewardedCount\":[]},\"timedBoostManagerData\":{\"activeIncomeBoosts\":[],\"activeGuestRateBoosts\":[],\"activeRoundTimeBoosts\":[],\"activeGuestMovespeedBoosts\":[]},\"questData\":{\"completedQuestIds\":[]},\"sportsCalendar\":{},\"noAdsData\":{},\"dailyRewardData\":{},\"achievementData\":{\"completedAchievementIds\":[]},\"notificationPermissionData\":{},\"offerRepetitionProgress\":{\"repetitions\":[],\"interactions\":[]},\"tutorial\":{\"main\":{\"completed\":true},\"dynamic\":{\"steps\":[{\"stepId\":102,\"completed\":true},{\"stepId\":103,\"completed\":true},{\"stepId\":104,\"completed\":true},{\"stepId\":105,\"completed\":true},{\"stepId\":106,\"completed\":true},{\"stepId\":107,\"completed\":true}]}}},\"gameContextModels\":[],\"versionHistory\":[],\"version\":{\"major\":1}}}";

        public static GameHost StartWithTutorialDone()
        {
            var folder = GameBoot.NewDataFolder();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, Persistence.GameSaveFileName), TutorialDoneSave);
            var host = GameBoot.Start(folder);
            Assert.True(GameSession.Current.TutorialModel.Completed);
            return host;
        }

        [Fact]
        public void Explore()
        {
            var log = new System.Text.StringBuilder();
            Application.logMessageReceived += (m, st, t) => log.AppendLine(t + ": " + m + (t == LogType.Exception ? "\n" + st : ""));
            var host = StartWithTutorialDone();
            host.Wait(2);
            var o = new System.Text.StringBuilder();
            o.AppendLine("badge? " + host.Show("lowerBadgeContainer"));
            o.AppendLine("shop: " + host.Execute("click OpenShopButton"));
            o.AppendLine("buy: " + host.Execute("click productsContainer/hardCurrencyIAPPrefab(Clone)"));
            host.Wait(1);
            o.AppendLine(host.Show("popupsContainer"));
            o.AppendLine(Newtonsoft.Json.JsonConvert.SerializeObject(GameSession.Current.Player.IAPData));
            o.AppendLine("hard " + GameSession.Current.Player.WalletsManager.HardCurrencyWallet.Current);
            File.WriteAllText("/tmp/j13/e1.txt", o + "\n-----\n" + log + "\n-----\n" + host.Show(null));
        }
    }
}
