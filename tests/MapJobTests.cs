using System;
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
            folder ??= GameBoot.NewDataFolder();
            var host = GameBoot.Start(folder);
            var path = Path.Combine(folder, Persistence.GameSaveFileName);
            host.Execute("pause");
            JObject save = null;
            Assert.True(host.RunUntil(() => File.Exists(path) && TryRead(path, out save), 10));
            save["model"]["gameSessionData"]["tutorial"]["main"] = new JObject { ["completed"] = true };
            edit?.Invoke(save);
            File.WriteAllText(path, save.ToString());
            return GameBoot.Start(folder);
        }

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

        public static ISoftCurrencyWalletModel Wallet => GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet();
        public static HardCurrencyWallet HardWallet => GameSession.Current.Player.WalletsManager.HardCurrencyWallet;
        public static Number Spent => Wallet.TotalEarned - Wallet.Current;
        public static void AssertSpent(Number before, Number cost)
        {
            var difference = Spent - before - cost;
            Assert.True(difference < 0.001 && difference > -0.001, $"spent {Spent - before}, expected {cost}");
        }

        private static IMapAttractionModel Attraction(WorkstationId id) => GameContext.Current.MapManager.ActiveMap.Attractions.First(x => x.Id == id);

        [Fact]
        public void BuildingAnAttractionFromTheManagementCentreSpendsItsCostAndRaisesProduction()
        {
            var host = StartPastTutorial();
            Wallet.Earn(new Number(200), CurrencyEarnSource.RewardedVideo);
            var attraction = Attraction(WorkstationId.Workstation2);
            var production = GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond();
            var spent = Spent;

            Assert.Null(host.Execute("tap managementCenter"));
            Assert.Null(host.Execute("click unlockablesContainer/Workstation2/buildButton"));
            host.Wait(1);

            Assert.Equal(1, attraction.IncomeLevel);
            AssertSpent(spent, attraction.BuildCost);
            Assert.True(GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo.GetTotalProductionPerSecond() > production);
        }

        [Fact]
        public void BuildingWithTooLittleCurrencyIsRefusedAndSpendsNothing()
        {
            var host = StartPastTutorial();
            var attraction = Attraction(WorkstationId.Workstation3);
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

            var spent = Spent;
            var cost = attraction.CapacityUpgradeCost + attraction.QueueUpgradeCost;
            host.Execute("click upgradeCapacityButton");
            host.Execute("click upgradeQueueButton");
            host.Wait(1);
            Assert.Equal((2, 2), (attraction.CapacityLevel, attraction.QueueLevel));
            AssertSpent(spent, cost);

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
            Assert.Equal(attraction.BonusLevelHardCurrencyReward, HardWallet.Current);
        }

        [Fact]
        public void AnUpgradeWithTooLittleCurrencyChangesNothing()
        {
            var host = StartPastTutorial();
            var attraction = Attraction(WorkstationId.Workstation1);
            host.Execute("tap Workstation1");
            while (Wallet.CanSpend(attraction.CapacityUpgradeCost))
            {
                host.Execute("click upgradeCapacityButton");
                host.Wait(0.5f);
            }
            var (level, spent) = (attraction.CapacityLevel, Spent);

            host.Execute("click upgradeCapacityButton");
            host.Wait(0.5f);

            Assert.Equal((level, spent), (attraction.CapacityLevel, Spent));
        }

        [Fact]
        public void UpgradingTheEntranceSpendsEachCostAndShortensItsRounds()
        {
            var host = StartPastTutorial();
            Wallet.Earn(new Number(200), CurrencyEarnSource.RewardedVideo);
            var entrance = GameContext.Current.MapManager.ActiveMap.Entrance;
            var (roundTime, spent) = (entrance.CurrentRoundTime, Spent);
            var cost = entrance.RoundTimeUpgradeCost + entrance.QueueUpgradeCost;

            host.Execute("tap entrance");
            host.Execute("click upgradeRoundTimeButton");
            host.Execute("click MapEntranceUIView(Clone)/commonUpgradesTabContents/upgradeQueueButton");
            host.Wait(1);

            Assert.Equal((2, 2), (entrance.RoundTimeLevel, entrance.QueueLevel));
            Assert.True(entrance.CurrentRoundTime < roundTime);
            AssertSpent(spent, cost);
        }
    }
}
