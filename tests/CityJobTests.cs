/*
 * Runs the game through GameHost commands (tap, click, back, pause, wait, run-until) to check city
 * unlocking, the production multiplier, the city boost, the investor offer and the idle reward on
 * a second city. Each test starts past the tutorial through StartPastTutorial, imported statically
 * from MapJobTests with Wallet, HardWallet and Spent. It seeds currency, clicks scene objects by
 * path and then asserts on models reached through GameSession.Current and GameContext.Current.
 * Where a command must go through, the test asserts that Execute returned null. Two tests prepare
 * state that the UI cannot reach quickly: one edits the JSON save on disk and restarts the host,
 * the other edits the save through StartPastTutorial.
 */
using System;
using System.IO;
using System.Linq;
using Lormero;
using Lormero.Host;
using Newtonsoft.Json.Linq;
using Xunit;
using static Lormero.Tests.MapJobTests;

namespace Lormero.Tests
{
    public class CityJobTests
    {
        /// <summary>
        /// Reads the soft currency wallet that belongs to one map, so the tests can check Map0 and
        /// Map1 balances separately once the game has switched cities.
        /// </summary>
        private static ISoftCurrencyWalletModel WalletOf(MapId id) => GameSession.Current.Player.WalletsManager.GetSoftCurrencyWallet(id);

        /// <summary>
        /// Opens the management center, clicks the build button of the workstation's entry under
        /// unlockablesContainer, and asserts that the click went through. It then lets one second
        /// pass before the next command.
        /// </summary>
        private static void Build(GameHost host, WorkstationId id)
        {
            host.Execute("tap managementCenter");
            Assert.Null(host.Execute($"click unlockablesContainer/{id}/buildButton"));
            host.Wait(1);
        }

        [Fact]
        public void UnlockingTheSecondCitySpendsItsCostLoadsItsMapAndTheFirstCityStaysPlayable()
        {
            var host = StartPastTutorial();
            Wallet.Earn(new Number(5000), CurrencyEarnSource.RewardedVideo);
            // With Workstation2 and Workstation3 built, Map1 is listed under Unlocked. The refusal
            // test below builds neither and finds it under Locked.
            Build(host, WorkstationId.Workstation2);
            Build(host, WorkstationId.Workstation3);
            // The cost and the Spent figure are both read before the unlock click, so that the
            // arithmetic after the switch isolates what the unlock itself took.
            var cost = GameSession.Current.Balance.GetMap(MapId.Map1).MapCost;
            var spent = Spent;

            Assert.Null(host.Execute("click OpenCityManagementButton"));
            Assert.NotNull(GameHost.Find("citiesContainer/Map0/Current"));
            Assert.Null(host.Execute("click citiesContainer/Map1/Unlocked/currencyButton"));
            // Both conditions are needed: the context Id changes before the new map has finished
            // initializing.
            Assert.True(host.RunUntil(() => GameContext.Current.Id == MapId.Map1 && GameContext.Current.Initialized, 30));
            Assert.Equal(MapId.Map1.ToLocalizedString(), GameHost.Find("prestigeSceneTransition/text").GetComponent<TMPro.TMP_Text>().text);

            Assert.Equal(MapId.Map0, cost.SourceWalletId);
            // The check is Map0's (TotalEarned - Current), minus the Spent figure taken before the
            // click, minus MapCost, which should be 0 within 0.001. For example, 6000 earned, 1000
            // left, 500 spent earlier and a cost of 4500 gives 0.
            var difference = WalletOf(MapId.Map0).TotalEarned - WalletOf(MapId.Map0).Current - spent - cost.Value;
            Assert.True(difference < 0.001 && difference > -0.001);
            Assert.Equal(MapId.Map1, GameContext.Current.MapManager.ActiveMapView.MapId);
            // Map1 has its own wallet, and it has to start earning on its own for this to pass
            // within 30.
            Assert.True(host.RunUntil(() => WalletOf(MapId.Map1).TotalEarned > new Number(100), 30));

            host.Wait(2);
            Assert.Null(host.Execute("click OpenCityManagementButton"));
            // Map0 is now listed as Available rather than Current, and clicking that entry
            // switches back.
            Assert.Null(host.Execute("click citiesContainer/Map0/Available"));
            Assert.True(host.RunUntil(() => GameContext.Current.Id == MapId.Map0 && GameContext.Current.Initialized, 30));
            // Three attractions with income: the one already built past the tutorial plus the two
            // built above, so Map0's progress survived the visit to Map1.
            Assert.Equal(3, GameContext.Current.MapManager.ActiveMap.Attractions.Count(x => x.IncomeLevel > 0));
            var earned = Wallet.TotalEarned;
            Assert.True(host.RunUntil(() => Wallet.TotalEarned > earned, 30));
        }

        [Fact]
        public void UnlockingTheSecondCityBeforeItsRuleIsMetIsRefused()
        {
            var host = StartPastTutorial();
            Wallet.Earn(new Number(5000), CurrencyEarnSource.RewardedVideo);
            var spent = Spent;

            host.Execute("click OpenCityManagementButton");
            Assert.NotNull(GameHost.Find("citiesContainer/Map1/Locked"));
            // The test tries two routes to unlock a map whose rule is not met: the UI button and a
            // direct PromptUnlockNewMap call. Neither may switch the map or spend anything during
            // the five seconds that follow.
            host.Execute("click citiesContainer/Map1/Locked/currencyButton");
            GameContext.Current.MapManager.ManagementCenter.PromptUnlockNewMap(MapId.Map1);
            host.Wait(5);

            Assert.Equal(MapId.Map0, GameContext.Current.Id);
            Assert.Equal(spent, Spent);
        }

        /// <summary>
        /// Polls the condition in half-second steps until it holds or the time is used up, then
        /// returns a final evaluation. For 3 seconds the loop waits at most six times.
        /// </summary>
        private static bool WaitUntil(GameHost host, Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds && !condition(); t += 0.5f)
            {
                host.Wait(0.5f);
            }
            return condition();
        }

        /// <summary>
        /// Accepts values from 5 seconds under to 1 second over the expected figure, which allows
        /// for the timer running down between the grant and the check. An expected 300 accepts
        /// anything from 295 to 301.
        /// </summary>
        private static void AssertSeconds(double expected, TimeSpan actual) => Assert.InRange(actual.TotalSeconds, expected - 5, expected + 1);

        [Fact]
        public void TheProductionMultiplierIsFreeFirstThenTakenWithTheAdOrHardCurrencyAndItsTimeAddsUp()
        {
            var host = StartPastTutorial();
            var model = GameContext.Current.AdPlacementsManager.ProductionMultiplier;
            var production = GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo;

            Assert.Null(host.Execute("click OpenProductionMultiplierButton"));
            // The first accept is the free offer. It must start the boost with one TimeReward of
            // time left.
            Assert.Null(host.Execute("click ProductionMultiplierUIView(Clone)/acceptButton"));
            host.Wait(0.5f);
            Assert.True(model.IsBoostActive);
            AssertSeconds(model.TimeReward, model.BoostTimeLeft);
            // While the boost is on, total production per second must equal the no-boost figure
            // times Multiplier, within 0.001.
            var difference = production.GetTotalProductionPerSecond() - production.GetTotalProductionPerSecondNoBoost() * model.Multiplier;
            Assert.True(difference < 0.001 && difference > -0.001);

            host.Wait(2.5f);
            // The second accept adds a second TimeReward to the remaining time instead of
            // resetting it, so about 2 × TimeReward is left.
            host.Execute("click ProductionMultiplierUIView(Clone)/acceptButton");
            host.Wait(1);
            AssertSeconds(2 * model.TimeReward, model.BoostTimeLeft);

            // Exactly the offer's Cost is granted in hard currency. HardWallet returning to 0
            // afterwards shows that the secondary button took exactly that amount.
            HardWallet.Earn(model.Cost.IntValue, CurrencyEarnSource.RewardedVideo);
            host.Execute("click ProductionMultiplierUIView(Clone)/secondaryButton");
            host.Wait(1);
            AssertSeconds(3 * model.TimeReward, model.BoostTimeLeft);
            Assert.Equal(0, HardWallet.Current);
        }

        [Fact]
        public void TheProductionMultiplierForHardCurrencyIsRefusedWithoutIt()
        {
            var host = StartPastTutorial();
            var model = GameContext.Current.AdPlacementsManager.ProductionMultiplier;
            host.Execute("click OpenProductionMultiplierButton");
            host.Execute("click ProductionMultiplierUIView(Clone)/acceptButton");
            host.Wait(2.5f);

            // The free accept has already been used and the hard wallet is empty, so the secondary
            // button must leave the time at one TimeReward.
            host.Execute("click ProductionMultiplierUIView(Clone)/secondaryButton");
            host.Wait(1);

            AssertSeconds(model.TimeReward, model.BoostTimeLeft);
        }

        [Fact]
        public void AStartOnTheSecondCityBeforeTheScheduleStepIsDoneShowsTheIdleReward()
        {
            // The folder is created up front because the test has to edit the save in it and
            // restart on it.
            var folder = GameBoot.NewDataFolder();
            var host = StartPastTutorial(folder);
            Wallet.Earn(new Number(5000), CurrencyEarnSource.RewardedVideo);
            Build(host, WorkstationId.Workstation2);
            Build(host, WorkstationId.Workstation3);
            host.Execute("click OpenCityManagementButton");
            host.Execute("click citiesContainer/Map1/Unlocked/currencyButton");
            Assert.True(host.RunUntil(() => GameContext.Current.Id == MapId.Map1 && GameContext.Current.Initialized, 30));
            // This is the precondition the test is about: the game is on Map1 while the
            // ScheduleUnlock tutorial step is still open.
            Assert.False(GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.ScheduleUnlock));
            // Pausing starts a save flush on the thread pool. WaitForSaveWritten blocks until the
            // writer releases the file, so the read below sees the finished save.
            host.Execute("pause");
            host.Wait(1);
            GameBoot.WaitForSaveWritten(folder);
            var path = System.IO.Path.Combine(folder, Persistence.GameSaveFileName);
            var save = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(path));
            // Moves Map1's idleReward.lastActiveTime one hour back, so that the restart finds an
            // hour of absence on that city.
            save["model"]["gameContextModels"].Single(x => (int)x["key"] == (int)MapId.Map1)["value"]["idleReward"]["lastActiveTime"] = DateTime.UtcNow.AddHours(-1);
            System.IO.File.WriteAllText(path, save.ToString());

            // The restart reuses the edited folder. It must resume on Map1 and show the idle
            // reward popup within 5.
            host = GameBoot.Start(folder);
            Assert.Equal(MapId.Map1, GameContext.Current.Id);
            Assert.True(host.RunUntil(() => GameHost.Find("IdleRewardPopupUIView(Clone)") != null, 5));
        }

        [Fact]
        public void TheCityBoostOfferedByItsBadgeSpeedsUpRoundsAndItsCooldownFollows()
        {
            var host = StartPastTutorial();
            var model = (CityBoostModel)GameContext.Current.AdPlacementsManager.GetPlacementModel(AdSource.CityBoost);
            var settings = RemoteCityBoostSettings.Instance;
            var attraction = GameContext.Current.MapManager.ActiveMap.Attractions.First(x => x.IsEntityBuilt);
            var roundTime = GameContext.Current.MapManager.Modifiers.RoundTimeBoost;
            // The round-time multiplier of the first built attraction is taken before the boost,
            // so the later check can require a strict increase.
            var multiplier = roundTime.GetTotalMultiplier(GameContext.Current.Id, attraction.Id);
            float cooldown = 0;
            // The handler records the cooldown length passed to OnCooldownStart, so the test can
            // compare it with AcceptCooldown after accepting.
            model.OnCooldownStart += x => cooldown = x;
            // The badge appears once StartingCooldown has run out. One extra second allows for the
            // half-second polling.
            Assert.True(WaitUntil(host, () => model.Visible, settings.StartingCooldown + 1));

            Assert.Null(host.Execute("click CityBoostBadgeUIView(Clone)"));
            Assert.Null(host.Execute("click CityBoostPopupUIView(Clone)/acceptButton"));
            host.Wait(0.5f);

            Assert.True(model.IsActive);
            Assert.True(roundTime.GetTotalMultiplier(GameContext.Current.Id, attraction.Id) > multiplier);
            Assert.False(model.Visible);
            Assert.Equal(settings.AcceptCooldown, cooldown);
        }

        /// <summary>
        /// Waits for the investor view to become visible, taps it, checks that the popup opened,
        /// and returns the model for further checks.
        /// </summary>
        private static InvestorRewardsModel OfferInvestor(GameHost host)
        {
            var model = (InvestorRewardsModel)GameContext.Current.AdPlacementsManager.GetPlacementModel(AdSource.InvestorReward);
            Assert.True(WaitUntil(host, () => model.Visible, RemoteInvestorRewardsSettings.Instance.StartingCooldown + 1));
            Assert.Null(host.Execute("tap investorRewardsView"));
            Assert.NotNull(GameHost.Find("InvestorRewardsPopupUIView(Clone)"));
            return model;
        }

        /// <summary>
        /// Picks the wallet that matches the prize's currency type, because the investor prize can
        /// be hard or soft.
        /// </summary>
        private static Number Current(CurrencyType type) => type == CurrencyType.Hard ? HardWallet.Current : Wallet.Current;

        [Fact]
        public void TheInvestorsPrizeIsPaidWhenAcceptedAndItsCooldownFollows()
        {
            var host = StartPastTutorial();
            var model = OfferInvestor(host);
            float cooldown = 0;
            model.OnCooldownStart += x => cooldown = x;
            var prize = model.ActivePrize.Currency;
            var before = Current(prize.Type);

            host.Execute("click InvestorRewardsPopupUIView(Clone)/acceptButton");
            host.Wait(0.5f);

            var difference = Current(prize.Type) - before - prize.Value;
            // The gain may not fall short of the prize by more than 0.001. A hard prize must match
            // exactly. A soft gain may be larger, because the soft wallet keeps earning from
            // production while the test waits.
            Assert.True(difference >= -0.001 && (prize.Type == CurrencyType.Soft || difference < 0.001));
            Assert.False(model.Visible);
            Assert.Equal(RemoteInvestorRewardsSettings.Instance.AcceptCooldown, cooldown);
        }

        [Fact]
        public void TheInvestorsSecondShowingOpensWithAPopupOfferAndPays()
        {
            var host = StartPastTutorial();
            var model = OfferInvestor(host);
            host.Execute("click InvestorRewardsPopupUIView(Clone)/acceptButton");
            // After the first acceptance the view comes back once AcceptCooldown has run out.
            Assert.True(WaitUntil(host, () => model.Visible, RemoteInvestorRewardsSettings.Instance.AcceptCooldown + 1));

            Assert.Null(host.Execute("tap investorRewardsView"));
            var popup = GameHost.Find("InvestorRewardsPopupUIView(Clone)");
            Assert.NotNull(popup);
            // The second showing presents a bundle offer whose product id contains
            // PopupOfferManagerModel.POPUP_SUFFIX.
            Assert.Contains(PopupOfferManagerModel.POPUP_SUFFIX, popup.GetComponent<InvestorRewardsPopupUIView>().BundleOfferView.ProductId);
            var prize = model.ActivePrize.Currency;
            var before = Current(prize.Type);
            host.Execute("click InvestorRewardsPopupUIView(Clone)/acceptButton");
            host.Wait(1);
            Assert.True(Current(prize.Type) - before - prize.Value >= -0.001);
            Assert.Equal(2, model.UseCount);
        }

        [Fact]
        public void TheInvestorsPrizeGrowsWithTheStadiumsBuilt()
        {
            var folder = GameBoot.NewDataFolder();
            // A copy of the shipped InvestorRewardsSettings with HardCurrencyChance set to 0 is
            // written to remote-config.json in the data folder. This keeps the prize soft, so the
            // two values below can be compared.
            var settings = JObject.Parse(File.ReadAllText(Path.Combine(UnityEngine.Resources.RootPath, "RemoteConfig/InvestorRewardsSettings.json")));
            settings["HardCurrencyChance"] = 0;
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "remote-config.json"), new JObject { ["InvestorRewardsSettings"] = settings }.ToString());
            var host = StartPastTutorial(folder);
            var model = OfferInvestor(host);
            var withOne = model.ActivePrize.Currency.Value;
            // Going back dismisses the offer, so the next showing waits for DismissCooldown rather
            // than AcceptCooldown.
            host.Execute("back");
            host.Wait(1);
            Assert.Null(GameHost.Find("InvestorRewardsPopupUIView(Clone)"));

            // 1e9 is enough to pay for the three builds that follow.
            Wallet.Earn(new Number(1e9), CurrencyEarnSource.RewardedVideo);
            Build(host, WorkstationId.Workstation2);
            Build(host, WorkstationId.Workstation3);
            Build(host, WorkstationId.Workstation4);
            Assert.True(WaitUntil(host, () => model.Visible, RemoteInvestorRewardsSettings.Instance.DismissCooldown + 1));
            Assert.Null(host.Execute("tap investorRewardsView"));

            Assert.True(model.ActivePrize.Currency.Value > withOne, $"{model.ActivePrize.Currency.Value} with four stadiums, {withOne} with one");
        }

        /// <summary>
        /// Rewrites the save's rewardedCount so that the InvestorReward entry already equals
        /// FreeAmount. StartPastTutorial receives it as its save edit, and the offer then starts
        /// with no free ads left.
        /// </summary>
        private static void FreeInvestorOfferUsed(Newtonsoft.Json.Linq.JObject save) =>
            save["model"]["gameSessionData"]["adPlacementsData"]["rewardedCount"] = Newtonsoft.Json.Linq.JArray.FromObject(
                new[] { new { key = (int)AdSource.InvestorReward, value = RemoteInvestorRewardsSettings.Instance.FreeAmount } });

        [Fact]
        public void OnceTheFreeOfferIsUsedTheInvestorsPrizeIsPaidForTheAdStandIn()
        {
            var host = StartPastTutorial(edit: FreeInvestorOfferUsed);
            var model = OfferInvestor(host);
            Assert.False(model.HasFreeAds);
            var prize = model.ActivePrize.Currency;
            var before = Current(prize.Type);

            host.Execute("click InvestorRewardsPopupUIView(Clone)/acceptButton");
            host.Wait(1);

            Assert.True(Current(prize.Type) - before - prize.Value >= -0.001);
            // UseCount continues from the seeded FreeAmount, so one more acceptance gives
            // FreeAmount + 1.
            Assert.Equal(RemoteInvestorRewardsSettings.Instance.FreeAmount + 1, model.UseCount);
        }

        [Fact]
        public void TheInvestorsPrizeForHardCurrencyIsRefusedWithoutIt()
        {
            var host = StartPastTutorial(edit: FreeInvestorOfferUsed);
            var model = OfferInvestor(host);
            var paid = false;
            // The handler sets a flag if OnRewardGranted fires. Paying with hard currency from an
            // empty wallet must not fire it, and must leave the wallet at 0.
            model.OnRewardGranted += () => paid = true;

            Assert.Null(host.Execute("click InvestorRewardsPopupUIView(Clone)/currencyButton"));
            host.Wait(0.5f);

            Assert.False(paid);
            Assert.Equal(0, HardWallet.Current);
        }
    }
}
