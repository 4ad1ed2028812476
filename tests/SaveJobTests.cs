using System;
using System.IO;
using Lormero.Host;
using Newtonsoft.Json.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Lormero.Tests
{
    public class SaveJobTests
    {
        private readonly ITestOutputHelper output;

        public SaveJobTests(ITestOutputHelper output) => this.output = output;

        private static ISoftCurrencyWalletModel Wallet => GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet();

        private static double SavedWallet(string file) =>
            (double)JObject.Parse(File.ReadAllText(file)).SelectToken("model.playerModel.softCurrencyWallets[0].value.current");

        private static bool Showing(string path) => GameHost.Find(path) != null;

        /// <summary>
        /// Plays a new game to its first save, then rewrites that save as an older version of the game
        /// left two hours ago would have written it.
        /// </summary>
        private static string OldSave(string version, string epicUpgrades)
        {
            var folder = GameBoot.NewDataFolder();
            var host = GameBoot.Start(folder);
            host.Execute("pause");
            var file = Path.Combine(folder, Persistence.GameSaveFileName);
            var save = JObject.Parse(File.ReadAllText(file));
            var model = save["model"];
            model["version"] = JObject.Parse(version);
            var context = model["gameContextModels"][0]["value"];
            ((JArray)context["attractions"]).Add(JObject.Parse("{\"id\": 1, \"incomeLevel\": 3, \"capacityLevel\": 2}"));
            context["attractions"][0]["incomeLevel"] = 12;
            context["epicUpgrades"]["upgrades"] = JArray.Parse(epicUpgrades);
            context["idleReward"]["idleRewardClaimed"] = false;
            context["idleReward"]["lastActiveTime"] = DateTime.UtcNow.AddHours(-2);
            File.WriteAllText(file, save.ToString());
            return folder;
        }

        [Fact]
        public void PauseAndQuitWriteTheSaveAndARestartLoadsIt()
        {
            var folder = GameBoot.NewDataFolder();
            var file = Path.Combine(folder, Persistence.GameSaveFileName);
            var host = GameBoot.Start(folder);
            Wallet.Earn(new Number(250), CurrencyEarnSource.RewardedVideo);
            host.Execute("pause");
            Assert.Equal(350, SavedWallet(file));

            host.Execute("resume");
            Wallet.Earn(new Number(50), CurrencyEarnSource.RewardedVideo);
            var expected = Wallet.Current;
            host.Execute("quit");
            Assert.Equal(400, SavedWallet(file));

            GameBoot.Start(folder);
            Assert.Equal(expected, Wallet.Current);
        }

        [Fact]
        public void AnOldSaveLoadsThroughTheMigrationsAndTheRefundFeedbackFollowsTheIdleRewardPopup()
        {
            var host = GameBoot.Start(OldSave("{\"major\": 0, \"minor\": 9}", "[{\"key\": 0, \"value\": 2}]"));
            var context = Persistence.GameSaveFile.Model.GetGameContextModel(MapId.Map0);
            Assert.Equal(3, context.Entrance.RoundTimeLevel);
            Assert.Equal(2, context.Entrance.QueueLevel);
            Assert.True(GameSession.Current.TutorialModel.Completed);
            Assert.Empty(context.EpicUpgrades.Upgrades);
            Assert.Equal(new Number(25 + 75 + 1), GameSession.Current.Player.WalletsManager.HardCurrencyWallet.Current);

            host.Wait(1);
            Assert.True(Showing("IdleRewardPopupUIView(Clone)"));
            Assert.False(Showing("MigrationFeedbackView(Clone)"));
            Assert.Null(host.Execute("click IdleRewardPopupUIView(Clone)/closeButton"));
            host.Wait(1);
            Assert.Equal("Main/epic_migration_text_description", GameHost.Find("MigrationFeedbackView(Clone)/text").GetComponent<TMPro.TMP_Text>().text);
            Assert.Null(host.Execute("click MigrationFeedbackView(Clone)/confirmButton"));
            Assert.False(Showing("MigrationFeedbackView(Clone)"));
        }

        [Fact]
        public void AnOldSaveWithNoCrystalsToRefundShowsNoMigrationFeedback()
        {
            var host = GameBoot.Start(OldSave("{\"major\": 0, \"minor\": 9}", "[]"));
            host.Wait(1);
            Assert.Null(host.Execute("click IdleRewardPopupUIView(Clone)/closeButton"));
            host.Wait(1);
            Assert.False(Showing("MigrationFeedbackView(Clone)"));
        }

        [Fact]
        public void AnUnreadableSaveStartsANewGame()
        {
            var folder = GameBoot.NewDataFolder();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, Persistence.GameSaveFileName), "{\"model\": ");
            GameBoot.Start(folder);
            Assert.Equal(new Number(100), Wallet.Current);
            Assert.False(GameSession.Current.TutorialModel.Completed);
        }

        private static string CloudFile(string folder) => Path.Combine(folder, "Cloud", "CloudSave.json");

        /// <summary>
        /// A game whose flush uploaded a save with 350 coins to the cloud file, and whose local save then
        /// went its own way to 999 coins.
        /// </summary>
        private static string ConflictingSaves()
        {
            var folder = GameBoot.NewDataFolder();
            var host = GameBoot.Start(folder);
            Wallet.Earn(new Number(250), CurrencyEarnSource.RewardedVideo);
            host.Execute("pause");
            Assert.True(host.RunUntil(() => File.Exists(CloudFile(folder)), 5));
            var file = Path.Combine(folder, Persistence.GameSaveFileName);
            var save = JObject.Parse(File.ReadAllText(file));
            save.SelectToken("model.playerModel.softCurrencyWallets[0].value")["current"] = 999.0;
            File.WriteAllText(file, save.ToString());
            return folder;
        }

        [Fact]
        public void ScratchCloud()
        {
            var folder = ConflictingSaves();
            Assert.Equal(350, SavedWallet(CloudFile(folder)));
            var host = GameBoot.Start(folder);
            output.WriteLine($"auth {ApplicationSession.User.FirebaseAuthState} pending {GameSession.Current.CloudSaveManager.Model.HasPendingConflict} cache {ApplicationSession.User.CloudPersistence?.GetLatestSaveAsyncUnsafe().Result?.Model.PlayerModel.SoftCurrencyWallets[0].Current}");
            var t = ApplicationSession.User.CloudPersistence.GetLatestSaveAsync(false);
            output.WriteLine($"meta {Persistence.GameSaveFile.Metadata == null} fb {ApplicationSession.Firebase.Auth.ConnectedPlatform} done {t.Wait(2000)} {t.Result?.Model.PlayerModel.SoftCurrencyWallets[0].Current}");
            host.Wait(3);
            output.WriteLine($"auth {ApplicationSession.User.FirebaseAuthState} pending {GameSession.Current.CloudSaveManager.Model.HasPendingConflict}");
            output.WriteLine(host.Show("cloudSaveConflictContainer"));
            output.WriteLine(host.Execute("click CloudSaveUIView(Clone)/cloudSaveInfo") ?? "ok");
            host.Wait(1);
            output.WriteLine(host.Show("CloudSaveConfirmationUIView(Clone)"));
            output.WriteLine(host.Execute("click CloudSaveConfirmationUIView(Clone)/confirmButton") ?? "ok");
            host.Wait(3);
            output.WriteLine($"wallet {Wallet.Current} local {SavedWallet(Path.Combine(folder, Persistence.GameSaveFileName))}");
        }
    }
}
