/*
 * Tests loading the remote game balance and re-fetching the remote config. LoadBalance gives each
 * test a new temporary data folder, resets the engine loop and main thread, and loads the balance
 * settings while stepping frames. The second test writes remote-config.json, calls
 * RemoteSettings.Fetch and counts the update events of the balance and the no-ads settings. A
 * finally block writes the shipped values back so later tests start from them. The xUnit "engine"
 * collection keeps these tests from running in parallel with others in the same collection.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Lormero.Ads.Utils;
using Lormero.RemoteConfig;
using Lormero.Serialization;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    [Collection("engine")]
    public class RemoteSettingsTests
    {
        private static void LoadBalance()
        {
            // A new GUID folder per call, so no file from an earlier test is read.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "lormero-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            PlayerLoop.Reset();
            MainThread.Initialize();
            JsonSerializationInitializer.Initialize();
            // The balance reader blocks on the main thread, so it runs off it while frames run here.
            Task load = Task.Run(() => RemoteGameBalanceSettings.Instance.Load());
            // Steps up to 200 frames of 0.05 seconds each, about ten seconds of frames, stopping
            // early once the load finishes.
            for (int i = 0; i < 200 && !load.IsCompleted; i++)
            {
                PlayerLoop.Step(0.05f);
            }
            // Rethrows any exception from the load; if the load has not finished, it blocks here.
            load.GetAwaiter().GetResult();
        }

        [Fact]
        public void BalanceGivesTheMapsWithTheirWorkstationsAndCosts()
        {
            LoadBalance();
            var balance = new GameBalance(RemoteGameBalanceSettings.Instance);
            balance.GenerateAndCacheBalance();

            Assert.Equal(MapId.Map0, balance.GetFirstMap());
            Assert.Equal(MapId.Map1, balance.GetNextMap(MapId.Map0));
            foreach (var map in balance.Maps.Values)
            {
                Assert.Equal(4, map.Workstations.Count);
                Assert.True(map.Entrance.MaxQueueLevel > 1);
            }
            var second = balance.GetWorkstationBalance(MapId.Map0, WorkstationId.Workstation2);
            // The shipped balance gives Map0's Workstation2 a build cost of 150. Upgrade cost and
            // income must rise with level.
            Assert.Equal(new Number(150), second.BuildCost);
            Assert.True(second.GetUpgradeCost(2) > second.GetUpgradeCost(1));
            Assert.True(second.GetIncome(10) > second.GetIncome(9));
            // Map1's cost is paid from Map0's wallet.
            Assert.Equal(MapId.Map0, balance.GetMap(MapId.Map1).MapCost.SourceWalletId);
        }

        [Fact]
        public void ChangedRemoteValueUpdatesItsListenersAndAnUnchangedOneDoesNot()
        {
            LoadBalance();
            var balance = new GameBalance(RemoteGameBalanceSettings.Instance);
            balance.GenerateAndCacheBalance();
            int balanceUpdates = 0, noAdsUpdates = 0;
            balance.OnBalanceUpdated += () => balanceUpdates++;
            RemoteNoAdsSettings.Instance.OnUpdate += () => noAdsUpdates++;
            string shippedBalance = File.ReadAllText(Path.Combine(Resources.RootPath, "Balance/game-balance.json"));
            JObject shippedNoAds = JObject.Parse(File.ReadAllText(Path.Combine(Resources.RootPath, "RemoteConfig/NoAdsSettings.json")));
            void Fetch(JObject remoteConfig)
            {
                File.WriteAllText(Path.Combine(Application.persistentDataPath, "remote-config.json"), remoteConfig.ToString());
                RemoteSettings.Fetch();
            }

            try
            {
                Fetch(new JObject { ["NoAdsSettings"] = shippedNoAds });
                // Fetching the values already loaded raises no update.
                Assert.Equal(0, noAdsUpdates);

                JObject noAds = (JObject)shippedNoAds.DeepClone();
                noAds["AdsWatchedToEnable"] = 9;
                JObject changedBalance = JObject.Parse(shippedBalance);
                // This entry is the cost read back as Map0's Workstation2 build cost below: 150 in
                // the shipped file, 300 after the fetch.
                changedBalance["Maps"][0]["baseValues"][1]["buildCost"] = 300;
                Fetch(new JObject { ["NoAdsSettings"] = noAds, ["GameBalanceData"] = changedBalance });

                // Each changed setting raises exactly one update, and the new values are readable
                // afterwards.
                Assert.Equal(1, noAdsUpdates);
                Assert.Equal(9, RemoteNoAdsSettings.Instance.AdsWatchedToEnable);
                Assert.Equal(1, balanceUpdates);
                Assert.Equal(new Number(300), balance.GetWorkstationBalance(MapId.Map0, WorkstationId.Workstation2).BuildCost);
            }
            finally
            {
                // Runs even when an assertion fails, putting both settings back to their shipped
                // values.
                Fetch(new JObject { ["NoAdsSettings"] = shippedNoAds, ["GameBalanceData"] = JObject.Parse(shippedBalance) });
            }
        }
    }
}
