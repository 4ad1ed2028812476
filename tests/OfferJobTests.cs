/*
 * These tests boot the game on a prepared save whose tutorial is finished. They then drive its UI
 * through the host by clicking object paths and letting simulated time pass, and check wallets,
 * offers and the saved model. StartWithTutorialDone is the shared entry point: it parses the save
 * template, lets a test edit its model object, writes that save and an optional remote config into
 * a new data folder, and starts the game. Wallets, Offers and Soft read through
 * GameSession.Current on each access, so they only work after a start. Tests that change static
 * state undo it in finally blocks: local prices, reachability, the log callback and the remote
 * config file.
 */
using System;
using System.IO;
using System.Linq;
using Lormero.Host;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Zaldetro.Api;
using Xunit;

namespace Lormero.Tests
{
    /// <summary>
    /// Every Fact here boots its own host through StartWithTutorialDone. The tests expect Execute
    /// to return null for each command that goes through.
    /// </summary>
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
        public static GameHost StartWithTutorialDone(Action<JObject> edit = null, JObject remoteConfig = null)
        {
            // The template uses single-quoted JSON, which JObject.Parse accepts.
            var save = JObject.Parse(TutorialDoneSave);
            // The edit receives the "model" object, not the root, so test edits start their paths
            // at keys such as gameSessionData. A null edit leaves the template unchanged.
            edit?.Invoke((JObject)save["model"]);
            // The folder is created before writing because File.WriteAllText does not create
            // missing directories.
            var folder = GameBoot.NewDataFolder();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, Persistence.GameSaveFileName), save.ToString());
            if (remoteConfig != null)
            {
                // The optional remote config goes beside the save as remote-config.json; without
                // one, no such file is written.
                File.WriteAllText(Path.Combine(folder, "remote-config.json"), remoteConfig.ToString());
            }
            var host = GameBoot.Start(folder);
            // This fails at once if an edit left the loaded save without a completed tutorial,
            // before any test step runs.
            Assert.True(GameSession.Current.TutorialModel.Completed);
            return host;
        }

        /// <summary>
        /// These are expression-bodied, so each read goes through the current session rather than
        /// one captured at class load.
        /// </summary>
        private static IWalletsProvider Wallets => GameSession.Current.Player.WalletsManager;
        private static OfferManager Offers => GameSession.Current.IAPManager.OfferManager;

        [Fact]
        public void TheDueDailyRewardShowsItsBadgeAndClaimingPaysItAndMovesTheStreak()
        {
            var yesterday = DateTime.Now.AddDays(-1).AddMinutes(1);
            // The last reward time is one day minus one minute before now, a gap of 23h59m, with a
            // streak of 2. The badge is still expected to show, and the claim is expected to raise
            // the streak to 3.
            var host = StartWithTutorialDone(save => save["gameSessionData"]["dailyRewardData"] = new JObject { ["LastRewardTime"] = yesterday, ["Streak"] = 2 });
            Assert.NotNull(GameHost.Find("lowerBadgeContainer/DailyRewardBadgeUIView(Clone)"));

            Assert.Null(host.Execute("click DailyRewardBadgeUIView(Clone)"));
            Assert.Null(host.Execute("click DailyRewardPopupUIView(Clone)/acceptButton"));

            // The template's hardCurrency is empty, so after one claim the wallet holds exactly
            // one Reward.
            Assert.Equal(Offers.DailyReward.Reward, Wallets.HardCurrencyWallet.Current);
            Assert.False(Offers.DailyReward.IsActive());
            // Two seconds pass before the closed badge and popup are checked, so anything that
            // closes over time has finished.
            host.Wait(2);
            Assert.Null(GameHost.Find("DailyRewardBadgeUIView(Clone)"));
            Assert.Null(GameHost.Find("DailyRewardPopupUIView(Clone)"));
            // The streak is read from the persisted save model rather than the offer, so 2 must
            // have become 3 in what is saved.
            Assert.Equal(3, Persistence.GameSaveFile.Model.GameSessionData.DailyRewardData.Streak);
        }

        [Fact]
        public void TheDoubledDailyRewardGoesThroughTheAdStandIn()
        {
            // With the template's empty dailyRewardData, the badge is still expected to be
            // clickable.
            var host = StartWithTutorialDone();
            host.Execute("click DailyRewardBadgeUIView(Clone)");
            Assert.Null(host.Execute("click DailyRewardPopupUIView(Clone)/adButton"));
            // While the ad is running nothing is paid yet, so the wallet is still 0.
            Assert.True(ApplicationSession.AdManager.IsShowing);
            Assert.Equal(0, Wallets.HardCurrencyWallet.Current);

            // RunUntil returns false if the ad is still showing after 10 seconds, which fails the
            // test.
            Assert.True(host.RunUntil(() => !ApplicationSession.AdManager.IsShowing, 10));
            Assert.Equal(1, GameSession.Current.Analytics.TotalAdsWatched);
            Assert.Equal(1, Persistence.GameSaveFile.Model.GameSessionData.AdPlacementsData.GetRewardedCount(AdSource.DailyReward));
            // The ad path pays double: for a Reward of 5 the wallet ends at 10. The rewarded count
            // for the DailyReward placement is 1.
            Assert.Equal(2 * Offers.DailyReward.Reward, Wallets.HardCurrencyWallet.Current);
            Assert.False(Offers.DailyReward.IsActive());
        }

        [Fact]
        public void AnAdButtonOpenedDuringAnInterstitialBecomesAvailableWhenItCloses()
        {
            // The InvestorReward rewarded count starts at FreeAmount. After the cooldown, tapping
            // the investor view and going back is expected to end in an interstitial, as checked
            // below.
            var host = StartWithTutorialDone(save => save["gameSessionData"]["adPlacementsData"]["rewardedCount"] = JArray.FromObject(
                new[] { new { key = (int)AdSource.InvestorReward, value = RemoteInvestorRewardsSettings.Instance.FreeAmount } }));
            // The wait runs one second past StartingCooldown so the investor view can be tapped.
            host.Wait(RemoteInvestorRewardsSettings.Instance.StartingCooldown + 1);
            Assert.Null(host.Execute("tap investorRewardsView"));
            host.Execute("back");
            // ZaldetroAdvert.Shown records the kinds of ads shown, and its last entry must be the
            // interstitial.
            Assert.Equal("interstitial", ZaldetroAdvert.Shown.Last());

            Assert.Null(host.Execute("click DailyRewardBadgeUIView(Clone)"));
            var adButton = GameHost.Find("DailyRewardPopupUIView(Clone)/adButton").GetComponent<AdButtonUI>();
            // While the interstitial is running, the popup's ad button is not interactable.
            Assert.False(adButton.Button.Interactable);
            // The wait limit is one ad length plus a second. The button must turn interactable
            // once a video is ready again.
            Assert.True(host.RunUntil(() => ZaldetroAdvert.VideoIsReady(), ZaldetroAdvert.AdSeconds + 1));
            Assert.True(adButton.Button.Interactable);
        }

        [Fact]
        public void AnAdEndingAfterTheSameDaysClaimPaysNothingMore()
        {
            var host = StartWithTutorialDone();
            host.Execute("click DailyRewardBadgeUIView(Clone)");
            host.Execute("click DailyRewardPopupUIView(Clone)/adButton");
            // Accept is clicked while the started ad is still showing, so the reward is claimed
            // before the ad ends.
            Assert.Null(host.Execute("click DailyRewardPopupUIView(Clone)/acceptButton"));

            Assert.True(host.RunUntil(() => !ApplicationSession.AdManager.IsShowing, 10));
            // The wallet holds one Reward, not two, so the ad ending after the claim adds nothing
            // for that day.
            Assert.Equal(Offers.DailyReward.Reward, Wallets.HardCurrencyWallet.Current);
        }

        [Fact]
        public void TheNoAdsBadgeOpensTheNoAdsPopupWhosePurchaseEndsUnpaid()
        {
            var host = StartWithTutorialDone();
            // OnAdDismissed is called exactly AdsDismissesToEnable times to reach the threshold.
            // The no-ads popup is then expected right away.
            for (int i = 0; i < RemoteNoAdsSettings.Instance.AdsDismissesToEnable; i++)
            {
                GameSession.Current.Analytics.OnAdDismissed();
            }
            Assert.NotNull(GameHost.Find("NoAdsOfferPopupUIView(Clone)"));
            // Back closes the auto-opened popup, so the next check sees the badge path on its own.
            host.Execute("back");
            Assert.Null(GameHost.Find("NoAdsOfferPopupUIView(Clone)"));
            // The bundle badge takes its own priority, above the no-ads badge's.
            Assert.True(GameHost.Find("ShopProductBundleBadgeUIView(Clone)").transform.GetSiblingIndex() < GameHost.Find("NoAdsBadgeUIView(Clone)").transform.GetSiblingIndex());

            // Clicking the badge must reopen the popup, now under popupsContainer.
            Assert.Null(host.Execute("click NoAdsBadgeUIView(Clone)"));
            Assert.NotNull(GameHost.Find("popupsContainer/NoAdsOfferPopupUIView(Clone)"));
            // Accepting leads to the purchase error popup, and no-ads stays inactive.
            Assert.Null(host.Execute("click NoAdsOfferPopupUIView(Clone)/acceptButton"));
            Assert.NotNull(GameHost.Find("IAPPurchaseErrorPopupUIView(Clone)"));
            Assert.False(Offers.NoAds.IsActive());
        }

        [Fact]
        public void APopupShowsNoOfferAtFirstThenTheChosenBundleWhosePurchaseEndsUnpaidThenItsDefaultOffer()
        {
            // The popup is opened three times. The first shows neither offer view, the second a
            // popup bundle, and the third only the default offer view.
            const string Popup = "ProductionMultiplierUIView(Clone)";
            var host = StartWithTutorialDone();
            Assert.Null(host.Execute("click OpenProductionMultiplierButton"));
            Assert.Null(GameHost.Find(Popup + "/offerView"));
            Assert.Null(GameHost.Find(Popup + "/bundleOfferView"));
            host.Execute("back");

            host.Execute("click OpenProductionMultiplierButton");
            // The bundle model is found by the product id that the shown view carries. Single
            // throws if none or several match.
            var bundle = GameSession.Current.IAPManager.ProductManager.IAPModels.Single(x => x.Id == GameHost.Find(Popup + "/bundleOfferView").GetComponent<BundleIAPUIView>().ProductId);
            Assert.StartsWith("com.lormero.idlesports.bundle.popup", bundle.Id);
            // The price tag must show the model's PriceText.
            Assert.Equal(bundle.PriceText, GameHost.Find(Popup + "/bundleOfferView/priceTag").GetComponent<TMPro.TMP_Text>().text);
            Assert.Null(host.Execute($"click {Popup}/bundleOfferView/button"));
            // One second passes before checks, so the purchase attempt can finish.
            host.Wait(1);
            Assert.NotNull(GameHost.Find("IAPPurchaseErrorPopupUIView(Clone)"));
            // The waiting indicator is looked up through AllObjects and must exist but be inactive
            // once the purchase failed.
            Assert.False(GameHost.AllObjects().Single(x => x.name == "IAPWaitingFeedback(Clone)").activeSelf);
            // The failed purchase must not put the bundle in the inventory.
            Assert.False(GameSession.Current.Player.Inventory.HasItem(bundle.Id));
            // The error popup is dismissed and the view closed before the third opening.
            host.Execute("click IAPPurchaseErrorPopupUIView(Clone)/button");
            host.Execute("back");

            host.Execute("click OpenProductionMultiplierButton");
            // After the failed bundle, the third opening shows no bundle view.
            Assert.Null(GameHost.Find(Popup + "/bundleOfferView"));
            // The default offer view opens the permanent multiplier popup.
            Assert.Null(host.Execute($"click {Popup}/offerView"));
            Assert.NotNull(GameHost.Find("PermanentMultiplierOfferPopupUIView(Clone)"));
        }

        private const string Shop = "fullScreenUIContainer/ShopUIView(Clone)";

        [Fact]
        public void TheShopListsTheCatalogueAtTheStorePricesAndEveryPurchaseEndsUnpaidWithNothingGranted()
        {
            // Package2's local price is set in the static LocalPrices map. The finally block
            // removes it, so other tests see the default price.
            const string pack = "com.lormero.idlesports.hardcurrency.package2";
            StandardPurchasingModule.LocalPrices[pack] = 4.99m;
            try
            {
                var host = StartWithTutorialDone();
                Assert.Null(host.Execute("click OpenShopButton"));
                // The shop's price labels are collected in their child order.
                var prices = GameHost.Find(Shop + "/hardCurrencyIAPCategory/productsContainer").GetComponentsInChildren<HardCurrencyIAPUIView>()
                    .Select(x => x.transform.Find("priceText").GetComponent<TMPro.TMP_Text>().text);
                // The expected list is the store's hard currency products minus ids containing
                // POPUP_SUFFIX. Assert.Equal compares sequences in order, so the shop must list
                // them in the store's order.
                var catalogue = GameSession.Current.IAPManager.StoreListener.StoreController.products.all
                    .Where(x => x.definition.id.StartsWith(HardCurrencyIAPModel.ITEM_PREFIX) && !x.definition.id.Contains(PopupOfferManagerModel.POPUP_SUFFIX)).Select(x => x.metadata.localizedPriceString);
                Assert.Equal(catalogue, prices);
                // The 4.99m entry set above is expected to show as "4.99 USD".
                Assert.Contains("4.99 USD", prices);

                // Each shop button is paired with the product id its purchase attempt must log.
                var clicks = new[]
                {
                    (Shop + "/hardCurrencyIAPCategory/productsContainer/hardCurrencyIAPPrefab(Clone)", "com.lormero.idlesports.hardcurrency.package1"),
                    (Shop + "/permanentUpgradesCategory/noAdsOffer", "com.lormero.idlesports.noads"),
                    (Shop + "/permanentUpgradesCategory/permanentMultiplierOffers", "com.lormero.idlesports.permanent.boost.production.1"),
                    (Shop + "/permanentUpgradesCategory/increasedOfflineTimeOffers", "com.lormero.idlesports.permanent.boost.offline.1"),
                    (Shop + "/bundleCategory/productsContainer/bundleIAPPrefab(Clone)", "com.lormero.idlesports.bundle.starter"),
                    (Shop + "/specialOfferBundleCategory/productsContainer/bundleIAPPrefab(Clone)", "com.lormero.idlesports.bundle.specialoffer.blackfriday"),
                };
                // Each click must open the error popup and append a purchase record for that
                // product with Success false and PaymentDeclined. The popup is then dismissed so
                // the next click reaches the shop.
                foreach (var (button, product) in clicks)
                {
                    Assert.Null(host.Execute("click " + button));
                    Assert.NotNull(GameHost.Find("popupsContainer/IAPPurchaseErrorPopupUIView(Clone)"));
                    var logged = GameSession.Current.Player.IAPData.CompletePurchases.Last();
                    Assert.Equal((product, false, PurchaseFailureReason.PaymentDeclined), (logged.ProductId, logged.Success, logged.Error));
                    Assert.Null(host.Execute("click IAPPurchaseErrorPopupUIView(Clone)/button"));
                }

                // After all six attempts, nothing is pending or granted. None of the clicked
                // products appears among the module's confirmed purchases.
                Assert.Empty(GameSession.Current.Player.IAPData.PendingPurchases);
                Assert.Equal(0, Wallets.HardCurrencyWallet.Current);
                Assert.False(Offers.NoAds.IsActive() || Offers.PermanentMultiplier.AllActive || Offers.IncreasedOfflineTime.AllActive);
                Assert.Empty(StandardPurchasingModule.ConfirmedPurchases.Where(x => clicks.Any(c => c.Item2 == x.definition.id)));
            }
            finally
            {
                StandardPurchasingModule.LocalPrices.Remove(pack);
            }
        }

        [Fact]
        public void WithoutAConnectionTheShopShowsItsLoadingAndListsNoPacks()
        {
            var host = StartWithTutorialDone();
            // Reachability is cut after start and restored in finally, because
            // Application.internetReachability is shared static state.
            Application.internetReachability = NetworkReachability.NotReachable;
            try
            {
                // A 1.5 second wait runs before the shop opens, so the lost connection is in
                // effect first.
                host.Wait(1.5f);
                Assert.Null(host.Execute("click OpenShopButton"));
                // Without a connection, no hard currency pack prefab is created under the products
                // container.
                Assert.Null(GameHost.Find(Shop + "/hardCurrencyIAPCategory/productsContainer/hardCurrencyIAPPrefab(Clone)"));
            }
            finally
            {
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        [Fact]
        public void RestoringPurchasesFromTheSettingsRestoresNothingAndSaysItSucceeded()
        {
            var host = StartWithTutorialDone();
            // Log messages are collected through logMessageReceived. The handler is removed in
            // finally so later tests do not keep adding to this list.
            var log = new System.Collections.Generic.List<string>();
            Application.LogCallback record = (message, stack, type) => log.Add(message);
            Application.logMessageReceived += record;
            try
            {
                Assert.Null(host.Execute("click SettingsButtonUIView"));
                var settings = GameHost.Find("SettingsUIView(Clone)");
                Assert.NotNull(settings);
                // The panel hides the restore button each time it opens (restoring is the Apple store's); its click still restores.
                var restore = settings.transform.Find("restorePurchase");
                Assert.False(restore.gameObject.activeSelf);
                // OnDelayedClick is invoked directly because the hidden button cannot be clicked
                // through the host.
                restore.GetComponent<ButtonBehaviourUI>().OnDelayedClick.Invoke();
                host.Wait(0.5f);

                // The restore reports success in the log, even though no purchase record, no-ads
                // item or hard currency results.
                Assert.Contains("Purchase restored successfully.", log);
                Assert.False(GameSession.Current.UIManager.IAPWaitingFeedback.Value.gameObject.activeSelf);
                Assert.Empty(GameSession.Current.Player.IAPData.CompletePurchases);
                Assert.Equal(0, GameSession.Current.Player.Inventory.GetItemCount("com.lormero.idlesports.noads"));
                Assert.Equal(0, Wallets.HardCurrencyWallet.Current);
            }
            finally
            {
                Application.logMessageReceived -= record;
            }
        }

        /// <summary>
        /// Soft is the current amount in the active soft currency wallet, read anew on each access.
        /// </summary>
        private static Number Soft => Wallets.GetActiveSoftCurrencyWallet().Current;

        [Fact]
        public void AfterATimeWithoutSpendingTheExchangeOfferTurnsHardCurrencyIntoSoftAtTheComputedRate()
        {
            var host = StartWithTutorialDone();
            // Twelve hard currency is earned, then no spending happens. The badge must appear
            // within MaxTimeWithoutSpend plus five seconds.
            Wallets.HardCurrencyWallet.Earn(12, CurrencyEarnSource.RewardedVideo);
            Assert.True(host.RunUntil(() => GameHost.Find("lowerBadgeContainer/SoftCurrencyOfferBadgeUIView(Clone)") != null, RemoteSoftCurrencyOfferSettings.Instance.MaxTimeWithoutSpend + 5));

            Assert.Null(host.Execute("click SoftCurrencyOfferBadgeUIView(Clone)"));
            var offer = Offers.SoftCurrency;
            // Price, payout and the soft balance are captured before accepting, so the effect of
            // the accept can be measured.
            var (price, payout, soft) = (offer.From.IntValue, offer.To.Value, Soft);
            // The payout is total production per second times the first ExchangeSettings
            // PayoutAmount. For example, 3 per second times 60 gives 180.
            Assert.Equal(GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond() * RemoteSoftCurrencyOfferSettings.Instance.ExchangeSettings[0].PayoutAmount, payout);
            Assert.Null(host.Execute("click CurrencyExchangePopupUIView(Clone)/acceptOfferButton"));

            // Accepting takes exactly the price from the 12 earned. For example, a price of 5
            // leaves 7.
            Assert.Equal(12 - price, Wallets.HardCurrencyWallet.Current);
            // The check uses >= rather than equality, since production can add soft currency while
            // the steps run.
            Assert.True(Soft >= soft + payout);
            Assert.False(offer.IsActive());
        }

        [Fact]
        public void TheShopExchangeTurnsHardCurrencyIntoSoftAndIsRefusedWithoutEnoughHardCurrency()
        {
            var host = StartWithTutorialDone();
            // Exactly the first option's price is earned, so the first exchange empties the hard
            // currency wallet.
            var exchange = RemoteCurrencyExchangeSettings.Instance.ExchangeOptions[0];
            Wallets.HardCurrencyWallet.Earn(exchange.PriceAmount, CurrencyEarnSource.RewardedVideo);
            host.Execute("click OpenShopButton");

            var soft = Soft;
            Assert.Null(host.Execute("click currencyExchangeCategory/productsContainer/currencyExchangePrefab(Clone)"));
            // The payout is computed from the shop model for the active map after the popup opens,
            // as the amount the exchange should add.
            var payout = GameSession.Current.IAPManager.ShopManager.CurrencyExchangeShopOffer.Models[0].GetPayout(GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo).Value;
            Assert.Null(host.Execute("click CurrencyExchangePopupUIView(Clone)/acceptOfferButton"));
            Assert.Equal(0, Wallets.HardCurrencyWallet.Current);
            Assert.True(Soft >= soft + payout);

            // The second attempt starts with 0 hard currency. Soft staying below soft + payout
            // shows the exchange was refused.
            soft = Soft;
            Assert.Null(host.Execute("click currencyExchangeCategory/productsContainer/currencyExchangePrefab(Clone)"));
            Assert.Null(host.Execute("click CurrencyExchangePopupUIView(Clone)/acceptOfferButton"));
            Assert.Equal(0, Wallets.HardCurrencyWallet.Current);
            Assert.True(Soft < soft + payout);
        }

        [Fact]
        public void TheCyclicExchangeBadgeTurnsHardCurrencyIntoSoftAndIsDeclinedWithoutEnoughHardCurrency()
        {
            // The shipped settings are read from the resources folder and kept unchanged so the
            // finally block can write them back.
            var shipped = JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Resources.RootPath, "RemoteConfig/SoftCurrencyOfferSettings.json")));
            var variant = (JObject)shipped.DeepClone();
            // The clone selects variant 1 with two-second starting and accept cooldowns. The
            // cyclic badge then appears within the 10-second waits.
            variant["variant"] = 1;
            variant["StartingCooldown"] = 2;
            variant["AcceptCooldown"] = 2;
            var host = StartWithTutorialDone(remoteConfig: new JObject { ["SoftCurrencyOfferSettings"] = variant });
            try
            {
                const string badge = "adPlacementsBadgeContainer/SoftCurrencyCyclicOfferBadgeUIView(Clone)";
                var offer = Offers.SoftCurrencyVariant;
                // Five hard currency are earned, enough for the first exchange but, as checked
                // below, not for a second.
                Wallets.HardCurrencyWallet.Earn(5, CurrencyEarnSource.RewardedVideo);
                Assert.True(host.RunUntil(() => GameHost.Find(badge) != null, 10));
                Assert.Null(host.Execute("click " + badge));
                var (price, payout, soft) = (offer.From.IntValue, offer.To.Value, Soft);
                Assert.Equal(GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond() * RemoteSoftCurrencyOfferSettings.Instance.ExchangeSettings[0].PayoutAmount, payout);
                Assert.Null(host.Execute("click CurrencyExchangePopupUIView(Clone)/acceptOfferButton"));
                // The hard currency left is 5 minus the price. For example, a price of 5 leaves 0
                // before the second round.
                Assert.Equal(5 - price, Wallets.HardCurrencyWallet.Current);
                Assert.True(Soft >= soft + payout);

                // The dismissed count is read before the second round. Accepting without enough
                // hard currency must add exactly one dismissal.
                int dismissed = GameSession.Current.Analytics.SoftCurrencyOffersDismissed;
                Assert.True(host.RunUntil(() => GameHost.Find(badge) != null, 10));
                Assert.Null(host.Execute("click " + badge));
                soft = Soft;
                Assert.Null(host.Execute("click CurrencyExchangePopupUIView(Clone)/acceptOfferButton"));
                Assert.Equal(0, Wallets.HardCurrencyWallet.Current);
                Assert.True(Soft < soft + payout);
                Assert.Equal(dismissed + 1, GameSession.Current.Analytics.SoftCurrencyOffersDismissed);
            }
            finally
            {
                // The shipped settings are written back to remote-config.json under
                // persistentDataPath, then the host is given the "resume" command.
                File.WriteAllText(Path.Combine(Application.persistentDataPath, "remote-config.json"), new JObject { ["SoftCurrencyOfferSettings"] = shipped }.ToString());
                host.Execute("resume");
            }
        }
    }
}
