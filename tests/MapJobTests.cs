/*
 * Drives the booted game through its host with tap and click commands, then checks on the live
 * session and map models what each map job costs, pays and shows. Most tests start from
 * StartPastTutorial: it boots once, lets a pause write the save, edits that JSON and boots again
 * from it. StartAwayFor uses the same edit to back-date the last active time for the idle-reward
 * tests. Wallet, HardWallet and Spent read GameSession.Current afresh each time, so they follow
 * every reboot. Commands are followed by host.Wait or host.RunUntil, which let game time pass
 * before the models are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Lormero;
using Lormero.Host;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lormero.Tests
{
    public class MapJobTests
    {
        /// <summary>
        /// Boots a new game, lets its save be written on pause, marks the save's main tutorial as done
        /// (plus any other edit), and boots again from it.
        /// </summary>
        public static GameHost StartPastTutorial(string folder = null, Action<JObject> edit = null)
        {
            // Both boots must use the same folder, so the second one loads the save that the first
            // one wrote.
            folder ??= GameBoot.NewDataFolder();
            var host = GameBoot.Start(folder);
            var path = Path.Combine(folder, Persistence.GameSaveFileName);
            // The pause makes the game write its save, and that write can still be under way when
            // the file first appears.
            host.Execute("pause");
            JObject save = null;
            // A file caught mid-write fails to parse, so TryRead returns false and RunUntil keeps
            // stepping for up to 10 seconds until a whole JSON document reads.
            Assert.True(host.RunUntil(() => File.Exists(path) && TryRead(path, out save), 10));
            // The main tutorial's node is replaced by one that holds only completed = true, so the
            // second boot starts past the main tutorial.
            save["model"]["gameSessionData"]["tutorial"]["main"] = new JObject { ["completed"] = true };
            edit?.Invoke(save);
            File.WriteAllText(path, save.ToString());
            // GameBoot.Start first waits until no writer holds the file, then resets the engine
            // and statics and boots from the edited save.
            return GameBoot.Start(folder);
        }

        /// <summary>
        /// Any failure, such as a locked file or cut-off JSON, gives false with a null save, so the
        /// caller simply tries again on a later frame.
        /// </summary>
        private static bool TryRead(string path, out JObject save)
        {
            try
            {
                save = JObject.Parse(File.ReadAllText(path));
                return true;
            }
            catch (Exception)
            {
                save = null;
                return false;
            }
        }

        /// <summary>
        /// The wallet is looked up on every read rather than kept, because each GameBoot.Start
        /// replaces GameSession.Current.
        /// </summary>
        public static ISoftCurrencyWalletModel Wallet => GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet();
        public static HardCurrencyWallet HardWallet => GameSession.Current.Player.WalletsManager.HardCurrencyWallet;
        /// <summary>
        /// Earn raises TotalEarned and Current by the same amount, so only spending moves this
        /// value. For example, 250 earned with 50 held gives 200 spent.
        /// </summary>
        public static Number Spent => Wallet.TotalEarned - Wallet.Current;
        internal static void AssertSpent(Number before, Number cost)
        {
            // A tolerance of ±0.001 absorbs Number rounding. With before 10 and cost 40, a Spent
            // of 50.0004 gives a difference of 0.0004 and passes.
            var difference = Spent - before - cost;
            Assert.True(difference < 0.001 && difference > -0.001, $"spent {Spent - before}, expected {cost}");
        }

        /// <summary>
        /// First throws if the active map has no attraction with this id, which fails the test at
        /// setup.
        /// </summary>
        private static IMapAttractionModel Attraction(WorkstationId id) => GameContext.Current.MapManager.ActiveMap.Attractions.First(x => x.Id == id);

        [Fact]
        public void BuildingAnAttractionFromTheManagementCentreSpendsItsCostAndRaisesProduction()
        {
            var host = StartPastTutorial();
            // The assertions below hold only if these 200 cover Workstation2's build cost.
            Wallet.Earn(new Number(200), CurrencyEarnSource.RewardedVideo);
            var attraction = Attraction(WorkstationId.Workstation2);
            var production = GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond();
            var spent = Spent;

            Assert.Null(host.Execute("tap managementCenter"));
            Assert.Null(host.Execute("click unlockablesContainer/Workstation2/buildButton"));
            // The clicks are checked only after a second of frames has run.
            host.Wait(1);

            // An income level of 1 marks the attraction as built, against 0 for an unbuilt one in
            // the next test.
            Assert.Equal(1, attraction.IncomeLevel);
            AssertSpent(spent, attraction.BuildCost);
            Assert.True(GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond() > production);
        }

        [Fact]
        public void BuildingWithTooLittleCurrencyIsRefusedAndSpendsNothing()
        {
            var host = StartPastTutorial();
            var attraction = Attraction(WorkstationId.Workstation3);
            // This checks the starting balance before the click, so that a failure points at the
            // setup rather than at the refusal.
            Assert.True(Wallet.Current < attraction.BuildCost);
            var spent = Spent;

            host.Execute("tap managementCenter");
            host.Execute("click unlockablesContainer/Workstation3/buildButton");
            host.Wait(1);

            Assert.Equal(0, attraction.IncomeLevel);
            Assert.Equal(spent, Spent);
        }

        [Fact]
        public void UpgradingAnAttractionSpendsEachCostAndCrossingABonusLevelPaysHardCurrency()
        {
            var host = StartPastTutorial();
            Wallet.Earn(new Number(1000), CurrencyEarnSource.RewardedVideo);
            var attraction = Attraction(WorkstationId.Workstation1);
            host.Execute("tap Workstation1");

            // Both costs are read before clicking, because AssertSpent compares against the price
            // at the level being paid for.
            var spent = Spent;
            var cost = attraction.CapacityUpgradeCost + attraction.QueueUpgradeCost;
            host.Execute("click upgradeCapacityButton");
            host.Execute("click upgradeQueueButton");
            host.Wait(1);
            Assert.Equal((2, 2), (attraction.CapacityLevel, attraction.QueueLevel));
            AssertSpent(spent, cost);

            // Starting from income level 1, the loop clicks nine times up to level 10. The hard
            // wallet must stay at 0 before every click, so the bonus may arrive only when level 10
            // is crossed.
            for (int level = attraction.IncomeLevel; level < 10; level++)
            {
                spent = Spent;
                cost = attraction.IncomeUpgradeCost;
                Assert.Equal(0, HardWallet.Current);
                host.Execute("click upgradeIncomeButton");
                host.Wait(0.5f);
                Assert.Equal(level + 1, attraction.IncomeLevel);
                AssertSpent(spent, cost);
            }
            Assert.True(attraction.BonusLevelHardCurrencyReward > 0);
            // The reward must be positive and paid exactly once, since the hard wallet ends equal
            // to one reward.
            Assert.Equal(attraction.BonusLevelHardCurrencyReward, HardWallet.Current);
        }

        [Fact]
        public void AnUpgradeWithTooLittleCurrencyChangesNothing()
        {
            var host = StartPastTutorial();
            var attraction = Attraction(WorkstationId.Workstation1);
            host.Execute("tap Workstation1");
            // The loop upgrades capacity until the next capacity cost can no longer be paid, so
            // the click below is one the wallet cannot cover.
            while (Wallet.CanSpend(attraction.CapacityUpgradeCost))
            {
                host.Execute("click upgradeCapacityButton");
                host.Wait(0.5f);
            }
            var (level, spent) = (attraction.CapacityLevel, Spent);

            host.Execute("click upgradeCapacityButton");
            host.Wait(0.5f);

            // Comparing tuples checks that neither the level nor the spent amount moved.
            Assert.Equal((level, spent), (attraction.CapacityLevel, Spent));
        }

        [Fact]
        public void UpgradingTheEntranceSpendsEachCostAndShortensItsRounds()
        {
            var host = StartPastTutorial();
            Wallet.Earn(new Number(200), CurrencyEarnSource.RewardedVideo);
            var entrance = GameContext.Current.MapManager.ActiveMap.Entrance;
            // The round time and spending are taken before the upgrades, and the costs are read at
            // their current levels.
            var (roundTime, spent) = (entrance.CurrentRoundTime, Spent);
            var cost = entrance.RoundTimeUpgradeCost + entrance.QueueUpgradeCost;

            host.Execute("tap entrance");
            host.Execute("click upgradeRoundTimeButton");
            // This click names the entrance view's path, while the attraction test above uses the
            // bare name upgradeQueueButton for its own button.
            host.Execute("click MapEntranceUIView(Clone)/commonUpgradesTabContents/upgradeQueueButton");
            host.Wait(1);

            Assert.Equal((2, 2), (entrance.RoundTimeLevel, entrance.QueueLevel));
            Assert.True(entrance.CurrentRoundTime < roundTime);
            AssertSpent(spent, cost);
        }

        [Fact]
        public void AnEntranceRoundTimeUpgradeSpeedsUpTheQueuesAlreadyRunning()
        {
            var host = StartPastTutorial();
            Wallet.Earn(new Number(1000), CurrencyEarnSource.RewardedVideo);
            var entrance = GameContext.Current.MapManager.ActiveMap.Entrance;
            int guests = 0;
            entrance.OnGuestConsumed += (queue, guest) => guests++;
            // Twenty seconds let the queues fill first. The count is then reset, so before holds
            // only the guests consumed in a steady 40 seconds.
            host.Wait(20);
            guests = 0;
            host.Wait(40);
            var before = guests;

            host.Execute("tap entrance");
            for (int i = 0; i < 3; i++)
            {
                host.Execute("click upgradeRoundTimeButton");
            }
            // Five seconds pass after the three upgrades before the count is reset, so the second
            // 40-second window runs entirely at round-time level 4.
            host.Wait(5);
            guests = 0;
            host.Wait(40);

            Assert.Equal(4, entrance.RoundTimeLevel);
            // The margin of more than 3 extra guests keeps normal variation between windows from
            // passing the test by chance.
            Assert.True(guests > before + 3, $"{before} guests before, {guests} after");
        }

        [Fact]
        public void AfterTheTutorialsStartStepGuestsQueueRideAndPayEachRoundAndReact()
        {
            // This boot has no save edit, so the main tutorial runs from its start.
            var host = GameBoot.Start();
            var tutorial = GameSession.Current.TutorialModel;
            // Up to 40 clicks of nextButton are made, one per second of frames, until the
            // tutorial's Start step reports complete.
            for (int i = 0; i < 40 && !tutorial.IsStepComplete(TutorialStepId.Start); i++)
            {
                host.Execute("click nextButton");
                host.Wait(1);
            }
            Assert.True(tutorial.IsStepComplete(TutorialStepId.Start));
            var map = GameContext.Current.MapManager.ActiveMap;
            var attraction = Attraction(WorkstationId.Workstation1);
            int rounds = 0, paid = 0, reactions = 0;
            attraction.RoundRunner.OnRoundEnded += x => rounds++;
            // Only workstation earnings equal to the attraction's current income count as round
            // payments. Since each ended round should pay that once, paid >= rounds is asserted
            // below.
            Wallet.OnEarn += (delta, source, position) => paid += source == CurrencyEarnSource.Workstation && delta == attraction.CurrentIncome ? 1 : 0;
            map.GuestReactionModel.OnGuestReaction += (guest, reaction) => reactions++;

            // Guests first have to appear in an entrance queue within 20 seconds, and then at
            // least two rounds and one guest reaction within 60 more.
            Assert.True(host.RunUntil(() => map.Entrance.Queues.Any(x => x.Count > 0), 20));
            Assert.True(host.RunUntil(() => rounds >= 2 && reactions > 0, 60));
            Assert.True(map.GuestGenerator.Guests.Count > 1);
            Assert.True(paid >= rounds);
        }

        [Fact]
        public void AnEntranceBottleneckRaisesItsBadge()
        {
            var host = StartPastTutorial();
            var entrance = GameContext.Current.MapManager.ActiveMap.Entrance;
            var bottleneck = false;
            entrance.OnBottleneckDetected += () => bottleneck = true;

            // Up to 300 seconds of play are allowed for a bottleneck to form on its own.
            Assert.True(host.RunUntil(() => bottleneck, 300));
            // Half a second is given for the badge view to be created after the event.
            host.Wait(0.5f);
            Assert.NotNull(GameHost.Find("EntranceBottleneckBadgeUIView(Clone)"));
        }

        [Fact]
        public void TheWalletsAndProductionShownFollowTheEarnings()
        {
            var host = StartPastTutorial();
            var map = GameContext.Current.MapManager.ActiveMap;
            // This helper throws if the path finds no object, which fails the test with that view
            // missing.
            string Text(string path) => GameHost.Find(path).GetComponent<TMPro.TMP_Text>().text;

            Wallet.Earn(new Number(1000), CurrencyEarnSource.RewardedVideo);
            HardWallet.Earn(7, CurrencyEarnSource.RewardedVideo);
            // The views get 0.1 seconds to pick up the new balances before their texts are
            // compared.
            host.Wait(0.1f);
            Assert.Equal(new CurrencyInfo(Wallet.Current, CurrencyType.Soft, map.MapId).ToEmojiString(), Text("SoftCurrencyUIView/text"));
            // The check only needs the 7 to follow a '>' somewhere in the hard-currency text.
            Assert.Contains(">7", Text("HardCurrencyUIView/text"));

            var shownProduction = Text("ProductionUIView/text");
            host.Execute("tap managementCenter");
            host.Execute("click unlockablesContainer/Workstation2/buildButton");
            host.Wait(0.5f);
            Assert.NotEqual(shownProduction, Text("ProductionUIView/text"));
            // The shown production is per minute: production per second times 60, formatted with
            // two decimals.
            var perMinute = (map.CurrencyGenerationInfo.GetTotalProductionPerSecond() * 60d).ToNiceString(true, "0.00");
            Assert.Contains($" {perMinute}/", Text("ProductionUIView/text"));
            Assert.Equal(new CurrencyInfo(Wallet.Current, CurrencyType.Soft, map.MapId).ToEmojiString(), Text("SoftCurrencyUIView/text"));
        }

        private static GameHost StartAwayFor(TimeSpan absence) => StartPastTutorial(edit: save =>
            save["model"]["gameContextModels"][0]["value"]["idleReward"]["lastActiveTime"] = DateTime.UtcNow - absence);

        /// <summary>
        /// The reward for the idle time at the map's production without boosts, as the calculator gives it.
        /// </summary>
        private static Number IdleReward(double seconds) => IdleRewardCalculator.GetIdleReward(
            GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecondNoBoost() * GameContext.Current.IdleReward.Settings.RewardRatio,
            seconds, new TimedBoostActivation[0], DateTimeProvider.Instance);

        private static Number IdleRewardPaid(GameHost host, string button)
        {
            var paid = Number.Zero;
            // The handler sums only idle-reward earnings. It stays subscribed after return, but
            // each call's handler writes to its own paid, so a second call in the same test counts
            // only its own payout.
            Wallet.OnEarn += (delta, source, position) => paid += source == CurrencyEarnSource.IdleReward ? delta : Number.Zero;
            // The handler is added before waiting for the popup, so a payout made as soon as the
            // button is clicked is not missed.
            Assert.True(host.RunUntil(() => GameHost.Find("IdleRewardPopupUIView(Clone)") != null, 5));
            host.Execute("click IdleRewardPopupUIView(Clone)/" + button);
            host.Wait(1);
            return paid;
        }

        private static void AssertAbout(Number expected, Number actual)
        {
            // The match must fall within 0.1% either way. An expected 1000 accepts any value
            // strictly between 999 and 1001.
            Assert.True(actual > expected * 0.999 && actual < expected * 1.001, $"{actual} is not {expected}");
        }

        [Fact]
        public void ALongAbsenceOffersTheRewardForTheMaximumOfflineTimeAndTakingItPlainlyPaysIt()
        {
            var host = StartAwayFor(TimeSpan.FromHours(10));
            var settings = GameContext.Current.IdleReward.Settings;
            // The expected reward uses MaxOfflineTime rather than 10 hours, so the test relies on
            // the cap being shorter than the absence.
            var expected = IdleReward(settings.MaxOfflineTime);

            Assert.True(host.RunUntil(() => GameHost.Find("IdleRewardPopupUIView(Clone)") != null, 5));
            Assert.Equal(new CurrencyInfo(expected, CurrencyType.Soft, GameContext.Current.Id).ToEmojiString(),
                GameHost.Find("IdleRewardPopupUIView(Clone)/rewardText").GetComponent<TMPro.TMP_Text>().text);
            AssertAbout(expected, IdleRewardPaid(host, "closeButton"));
            // Closing the popup pays the plain reward and removes the popup.
            Assert.Null(GameHost.Find("IdleRewardPopupUIView(Clone)"));
        }

        [Fact]
        public void TakingTheIdleRewardWithTheAdMultipliesIt()
        {
            var host = StartAwayFor(TimeSpan.FromHours(10));
            var settings = GameContext.Current.IdleReward.Settings;
            AssertAbout(IdleReward(settings.MaxOfflineTime) * settings.AdMultiplier, IdleRewardPaid(host, "adButton"));
        }

        [Fact]
        public void TakingTheIdleRewardWithHardCurrencySpendsItAndMultipliesTheReward()
        {
            var host = StartAwayFor(TimeSpan.FromHours(10));
            var settings = GameContext.Current.IdleReward.Settings;
            // One more than the cost is earned, so exactly 1 hard currency should remain after the
            // button spends CurrencyCost.
            HardWallet.Earn(settings.CurrencyCost + 1, CurrencyEarnSource.RewardedVideo);
            AssertAbout(IdleReward(settings.MaxOfflineTime) * settings.CurrencyMultiplier, IdleRewardPaid(host, "hcButton"));
            Assert.Equal(1, HardWallet.Current);
        }

        [Fact]
        public void TakingTheIdleRewardWithHardCurrencyIsRefusedWithoutIt()
        {
            var host = StartAwayFor(TimeSpan.FromMinutes(30));
            // With no hard currency, the button pays nothing and the popup stays open.
            Assert.Equal(Number.Zero, IdleRewardPaid(host, "hcButton"));
            Assert.NotNull(GameHost.Find("IdleRewardPopupUIView(Clone)"));
        }

        [Fact]
        public void ASecondAbsenceOpensTheIdleRewardPopupAgainWithAPopupOfferAndPaysIt()
        {
            var host = StartAwayFor(TimeSpan.FromHours(10));
            var exceptions = new List<string>();
            // Exceptions the game logs during the second popup are collected here, since they
            // would not fail the test by themselves.
            UnityEngine.Application.LogCallback record = (message, stack, type) =>
            {
                if (type == UnityEngine.LogType.Exception)
                {
                    exceptions.Add(message);
                }
            };
            UnityEngine.Application.logMessageReceived += record;
            try
            {
                Assert.True(IdleRewardPaid(host, "closeButton") > 0);

                host.Execute("pause");
                // The live session data is back-dated by an hour between the pause and the resume,
                // so the resume sees a fresh absence of 3600 seconds.
                GameSession.Current.AllGameData[GameContext.Current.Id].IdleReward.LastActiveTime = DateTime.UtcNow.AddHours(-1);
                host.Execute("resume");

                Assert.True(host.RunUntil(() => GameHost.Find("IdleRewardPopupUIView(Clone)") != null, 5));
                // The reopened popup must carry a bundle offer whose product id has the popup
                // suffix.
                Assert.Contains(PopupOfferManagerModel.POPUP_SUFFIX, GameHost.Find("IdleRewardPopupUIView(Clone)").GetComponent<IdleRewardUIView>().BundleOfferView.ProductId);
                AssertAbout(IdleReward(3600), IdleRewardPaid(host, "closeButton"));
                Assert.Empty(exceptions);
            }
            finally
            {
                // logMessageReceived is a static event, so the handler is removed even when an
                // assert throws, to keep it out of later tests.
                UnityEngine.Application.logMessageReceived -= record;
            }
        }

        [Fact]
        public void AnIncomeBoostPaysOnlyTheIdleTimeItCoversAndTheRestPaysTheBaseRate()
        {
            var now = DateTimeProvider.Instance.UtcNow;
            // Each boost starts secondsAgo before the captured now and lasts for its duration, so
            // Boost(150, 70) ends 80 seconds ago and Boost(30, 10) ends 20 seconds ago.
            TimedBoostActivation Boost(double secondsAgo, double duration) =>
                new TimedBoostActivation(MapId.Map0, WorkstationId.Invalid, TimedBoostType.Global, now.AddSeconds(-secondsAgo), 2, duration, "income", false);

            // 100 s idle at 1/s: doubled for the 20 s of the first boost after the idle start and the 10 s of the
            // second, base for the 70 s in the gap between them and after them.
            AssertAbout(130, IdleRewardCalculator.GetIdleReward(1, 100, new[] { Boost(150, 70), Boost(30, 10) }, DateTimeProvider.Instance));
        }

        [Fact]
        public void TheIdleRewardCapReminderIsDueWhenTheUnclaimedIdleTimeReachesTheCap()
        {
            StartAwayFor(TimeSpan.FromMinutes(30));
            var (reminder, _) = new Lormero.Notifications.IdleRewardCapNotification(MapId.Map0).GetNotification();
            // The reminder is due at the cap minus the 30 minutes already idle, with a one-minute
            // margin. MaxOfflineTime is in seconds, so a cap of 7200 gives a range of 89 to 91
            // minutes.
            Assert.InRange(reminder.TimeToNotify.TotalMinutes, RemoteIdleRewardSettings.Instance.MaxOfflineTime / 60 - 31, RemoteIdleRewardSettings.Instance.MaxOfflineTime / 60 - 29);
        }

        [Fact]
        public void AnAbsenceShorterThanTheMinimumPaysSilentlyWithoutThePopup()
        {
            // Twenty seconds is taken to be under the popup's minimum absence, and one more second
            // lets any popup appear.
            var host = StartAwayFor(TimeSpan.FromSeconds(20));
            host.Wait(1);
            Assert.Null(GameHost.Find("IdleRewardPopupUIView(Clone)"));
        }

        private static void BuyEpicUpgrade(GameHost host)
        {
            // The epic upgrade is bought by tapping the attraction, choosing its epic upgrade and
            // confirming, and then frames run for a second.
            host.Execute("tap Workstation1");
            host.Execute("click activeUpgradesContainer/epicUpgradePrefab(Clone)");
            host.Execute("click EpicUpgradeConfirmationUI(Clone)/button");
            host.Wait(1);
        }

        /// <summary>
        /// Marks the other dynamic steps done, the calendar's tutorial schedule past, and plays the shop epic-upgrade
        /// step: the free hard currency from the shop's tutorial category, then the first attraction's epic upgrade.
        /// </summary>
        private static GameHost PlayShopEpicUpgradeStep(string folder = null)
        {
            // In the save, every dynamic step but ShopEpicUpgrade is marked completed, and the
            // calendar's tutorial schedule is flagged as already triggered, so this step is the
            // one that runs.
            var host = StartPastTutorial(folder, save =>
            {
                foreach (var step in save["model"]["gameSessionData"]["tutorial"]["dynamic"]["steps"])
                {
                    step["completed"] = (int)step["stepId"] != (int)TutorialStepId.ShopEpicUpgrade;
                }
                save["model"]["gameSessionData"]["sportsCalendar"]["WasTutorialScheduleTriggered"] = true;
            });
            Assert.Null(host.Execute("click OpenShopButton"));
            // Talk steps through the companion's speech. The shop category and the epic upgrade
            // are then clicked in the order the step leads.
            Talk(host);
            Assert.Null(host.Execute("click TutorialHardCurrencyIAPCategory(Clone)"));
            Assert.Null(host.Execute("click ShopUIView(Clone)/closeButton"));
            Assert.Null(host.Execute("tap Workstation1"));
            Talk(host);
            Assert.Null(host.Execute("click activeUpgradesContainer/epicUpgradePrefab(Clone)"));
            host.Wait(1);
            return host;
        }

        private static void Talk(GameHost host)
        {
            // Two lines of companion speech are passed, each after 1.5 seconds, with the small
            // companion view's nextButton.
            for (int i = 0; i < 2; i++)
            {
                host.Wait(1.5f);
                host.Execute("click TutorialCompanionSmallUIView/leftCompanion/nextButton");
            }
        }

        [Fact]
        public void TheShopEpicUpgradeStepGivesFreeHardCurrencyAndBuysTheFirstEpicUpgrade()
        {
            PlayShopEpicUpgradeStep();

            Assert.True(GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.ShopEpicUpgrade));
            var upgrade = GameContext.Current.MapManager.EpicUpgrades.Upgrades.First(x => x.WorkstationId == WorkstationId.Workstation1);
            Assert.Equal(1, upgrade.Level);
            // The check holds only if the step left 25 hard currency before the level-1 cost was
            // paid.
            Assert.Equal(25 - upgrade.GetUpgradeCost(1).IntValue, HardWallet.Current);
        }

        [Fact]
        public void AShopEpicUpgradeStepSkippedWhileTheTutorialScheduleWaitsStaysSkippedWhenTheScheduleChanges()
        {
            static JObject Skip(params string[] steps) => new JObject { ["TutorialSettings"] = new JObject { ["StepSettings"] = new JArray(steps.Select(x => new JObject { ["step"] = x, ["SpeechSettings"] = new JArray(), ["Skip"] = true })) } };
            // Every dynamic step except ScheduleUnlock and ShopEpicUpgrade is marked completed, so
            // both are still open when the remote settings change.
            var host = OfferJobTests.StartWithTutorialDone(save =>
            {
                foreach (var step in save["gameSessionData"]["tutorial"]["dynamic"]["steps"])
                {
                    step["completed"] = (int)step["stepId"] != (int)TutorialStepId.ScheduleUnlock && (int)step["stepId"] != (int)TutorialStepId.ShopEpicUpgrade;
                }
            });
            var shipped = JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Resources.RootPath, "RemoteConfig/TutorialSettings.json")));
            try
            {
                // The first write skips only ShopEpicUpgrade, and the second also skips
                // ScheduleUnlock. Each write is followed by a resume, under which the game takes
                // up the new remote-config.json.
                foreach (var settings in new[] { Skip("ShopEpicUpgrade"), Skip("ShopEpicUpgrade", "ScheduleUnlock") })
                {
                    File.WriteAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "remote-config.json"), settings.ToString());
                    host.Execute("resume");
                }
                // After both changes the active schedule must no longer be the tutorial one, and
                // the shop must not bring the skipped step's category back.
                Assert.False(GameContext.Current.CalendarManager.Model.ActiveSchedule.IsTutorial);

                Assert.Null(host.Execute("click OpenShopButton"));
                host.Wait(2);
                Assert.Null(GameHost.Find("TutorialHardCurrencyIAPCategory(Clone)"));
            }
            finally
            {
                // The shipped TutorialSettings are written back and resumed, so the game no longer
                // runs with the skip flags.
                File.WriteAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "remote-config.json"), new JObject { ["TutorialSettings"] = shipped }.ToString());
                host.Execute("resume");
            }
        }

        [Fact]
        public void AnEpicUpgradeBoughtWithHardCurrencyIsKeptAndRaisesProduction()
        {
            // The folder is kept so that the save written on the later pause can be booted again.
            var folder = GameBoot.NewDataFolder();
            var host = PlayShopEpicUpgradeStep(folder);
            HardWallet.Earn(100, CurrencyEarnSource.RewardedVideo);
            var hard = HardWallet.Current;
            var upgrade = GameContext.Current.MapManager.EpicUpgrades.Upgrades.First(x => x.WorkstationId == WorkstationId.Workstation1);
            // The cost is read before buying, since the hard wallet is checked against the price
            // of the level being bought.
            var cost = upgrade.NextUpgradeCost.IntValue;
            var production = GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond();

            BuyEpicUpgrade(host);

            Assert.Equal(2, upgrade.Level);
            Assert.Equal(hard - cost, HardWallet.Current);
            Assert.True(GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond() > production);
            host.Execute("pause");
            // The pause writes the save. The new boot then waits for that write and must load the
            // upgrade at level 2.
            host.Wait(1);
            GameBoot.Start(folder);
            Assert.Equal(2, GameContext.Current.MapManager.EpicUpgrades.Upgrades.First(x => x.WorkstationId == WorkstationId.Workstation1).Level);
        }

        [Fact]
        public void AnEpicUpgradeWithoutTheHardCurrencyIsRefused()
        {
            // No hard currency is added here, so the refusal relies on what the step left being
            // below the next upgrade's cost.
            var host = PlayShopEpicUpgradeStep();
            var production = GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond();

            BuyEpicUpgrade(host);

            Assert.Equal(1, GameContext.Current.MapManager.EpicUpgrades.Upgrades.First(x => x.WorkstationId == WorkstationId.Workstation1).Level);
            // Production is compared exactly, because a refused upgrade must not change it at all.
            Assert.Equal(production, GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond());
        }

        [Fact]
        public void TappingAReadyTimedGeneratorPaysAndRestartsItsCooldownWhileATapDuringTheCooldownPaysNothing()
        {
            var host = StartPastTutorial();
            // Single throws unless the active map has exactly one timed generator.
            var generator = GameContext.Current.MapManager.ActiveMap.TimedGenerators.Single();
            var settings = RemoteTimedGeneratorSettings.Instance;
            var paid = new List<Number>();
            Wallet.OnEarn += (delta, source, position) => { if (source == CurrencyEarnSource.TimedGenerator) paid.Add(delta); };
            // The generator has CooldownMax plus one second to become ready from boot.
            Assert.True(host.RunUntil(() => generator.IsRewardAvailable, settings.CooldownMax + 1));

            Assert.Null(host.Execute("tap TimedGenerator"));
            Assert.Single(paid);
            Assert.True(paid[0] > Number.Zero);
            Assert.False(generator.IsRewardAvailable);

            // A tap during the cooldown must add no payout over the next 5 seconds.
            host.Execute("tap TimedGenerator");
            host.Wait(5);
            Assert.Single(paid);
            Assert.False(generator.IsRewardAvailable);
            // After the tap that paid, the cooldown must end within CooldownMax.
            Assert.True(host.RunUntil(() => generator.IsRewardAvailable, settings.CooldownMax));
        }
    }
}
