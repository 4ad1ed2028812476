/*
 * Checks start-up. A fresh save begins on the balance's first map, with 100 soft currency and
 * every non-entrance workstation shown as an attraction in balance order. Pausing writes a save
 * file that the next start on the same folder loads back.
 */
using System.IO;
using System.Linq;
using Lormero;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    public class StartTests
    {
        [Fact]
        public void ANewSaveStartsOnTheFirstMapOfTheBalanceWithItsStartingCurrency()
        {
            GameBoot.Start();

            var map = GameSession.Current.Balance.GetFirstMap();
            var mapManager = GameContext.Current.MapManager;
            Assert.Equal(map, GameContext.Current.Id);
            // The entrance is left out because the map view holds it separately, as the HasMesh
            // check below shows.
            var workstations = GameSession.Current.Balance.GetMap(map).Workstations.Where(x => x.Id != WorkstationId.Entrance).Select(x => x.Id);
            Assert.Equal(workstations, mapManager.ActiveMapView.Attractions.Select(x => x.WorkstationId));
            Assert.True(mapManager.ActiveMapView.Entrance.HasMesh);
            Assert.Equal(new Number(100), GameSession.Current.Player.WalletsManager.GetSoftCurrencyWallet(map).Current);
        }

        [Fact]
        public void PauseWritesTheSaveAndTheNextStartLoadsItBack()
        {
            var folder = GameBoot.NewDataFolder();
            var host = GameBoot.Start(folder);
            var wallet = GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet();
            wallet.Earn(new Number(250), CurrencyEarnSource.RewardedVideo);
            var expected = wallet.Current;

            host.Execute("pause");
            // The save file can appear after pause returns, so the test polls for it with a limit
            // of 10.
            Assert.True(host.RunUntil(() => File.Exists(Path.Combine(folder, Persistence.GameSaveFileName)), 10));

            // Same folder, so the wallet total including the 250 earned must come back.
            GameBoot.Start(folder);
            Assert.Equal(expected, GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet().Current);
        }
    }
}
