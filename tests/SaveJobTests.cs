/*
 * Tests saving end to end on new data folders. It covers the local save on pause and quit and its
 * reload, migration of hand-edited old saves, the fallback from an unreadable save, and cloud sync
 * through a local Cloud folder. The cloud tests check uploads on flush, the two choices of the
 * conflict dialog, the upload cooldown and purchase backups. Helpers prepare the folders: OldSave
 * edits a first save, Uploaded and ConflictingSaves stage cloud copies, and StartCloud frees the
 * static cloud lock before booting. SavedWallet reads a save's coins, and RunUntil polls use it
 * while files are being written.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Lormero.Host;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lormero.Tests
{
    public class SaveJobTests
    {
        private static ISoftCurrencyWalletModel Wallet => GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet();

        private static double SavedWallet(string file)
        {
            try
            {
                // Reads the current value of the first soft-currency wallet in the save.
                return (double)JObject.Parse(File.ReadAllText(file)).SelectToken("model.playerModel.softCurrencyWallets[0].value.current");
            }
            catch (Exception e) when (e is IOException || e is Newtonsoft.Json.JsonReaderException)
            {
                // A missing, locked or half-written file gives NaN. NaN equals nothing, so a
                // RunUntil poll simply tries again.
                return double.NaN;
            }
        }

        private static bool Showing(string path) => GameHost.Find(path) != null;

        /// <summary>
        /// Plays a new game to its first save, then rewrites that save as an older version of the game
        /// left two hours ago would have written it.
        /// </summary>
        private static string OldSave(string version, string epicUpgrades)
        {
            var folder = GameBoot.NewDataFolder();
            var host = GameBoot.Start(folder);
            // Pausing writes the first save; its JSON is then edited in place.
            host.Execute("pause");
            GameBoot.WaitForSaveWritten(folder);
            var file = Path.Combine(folder, Persistence.GameSaveFileName);
            var save = JObject.Parse(File.ReadAllText(file));
            var model = save["model"];
            model["version"] = JObject.Parse(version);
            var context = model["gameContextModels"][0]["value"];
            ((JArray)context["attractions"]).Add(JObject.Parse("{\"id\": 1, \"incomeLevel\": 3, \"capacityLevel\": 2}"));
            context["attractions"][0]["incomeLevel"] = 12;
            context["epicUpgrades"]["upgrades"] = JArray.Parse(epicUpgrades);
            context["idleReward"]["idleRewardClaimed"] = false;
            // An unclaimed idle reward, last active two hours ago, makes the idle reward popup
            // appear on start.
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
            GameBoot.WaitForSaveWritten(folder);
            // A new game starts with 100 coins, so 100 + 250 = 350.
            Assert.Equal(350, SavedWallet(file));

            host.Execute("resume");
            Wallet.Earn(new Number(50), CurrencyEarnSource.RewardedVideo);
            var expected = Wallet.Current;
            host.Execute("quit");
            GameBoot.WaitForSaveWritten(folder);
            // Quitting also writes the save: 350 + 50 = 400.
            Assert.Equal(400, SavedWallet(file));

            GameBoot.Start(folder);
            // The restarted session reads back the balance held before quitting.
            Assert.Equal(expected, Wallet.Current);
        }

        [Fact]
        public void AnOldSaveLoadsThroughTheMigrationsAndTheRefundFeedbackFollowsTheIdleRewardPopup()
        {
            var host = GameBoot.Start(OldSave("{\"major\": 0, \"minor\": 9}", "[{\"key\": 0, \"value\": 2}]"));
            var context = Persistence.GameSaveFile.Model.GetGameContextModel(MapId.Map0);
            // These values are the results the migrations must produce from the edited version 0.9
            // save.
            Assert.Equal(3, context.Entrance.RoundTimeLevel);
            Assert.Equal(2, context.Entrance.QueueLevel);
            Assert.True(GameSession.Current.TutorialModel.Completed);
            Assert.Empty(context.EpicUpgrades.Upgrades);
            Assert.Equal(new Number(25 + 75 + 1), GameSession.Current.Player.WalletsManager.HardCurrencyWallet.Current);

            host.Wait(1);
            Assert.True(Showing("IdleRewardPopupUIView(Clone)"));
            // The refund feedback waits while the idle popup is showing, and appears only once the
            // popup is closed.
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
            // With an empty upgrades list there is nothing to refund, so no feedback follows the
            // popup.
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
            // Truncated JSON that cannot be parsed.
            File.WriteAllText(Path.Combine(folder, Persistence.GameSaveFileName), "{\"model\": ");
            GameBoot.Start(folder);
            // The game starts fresh: 100 coins and the tutorial not completed.
            Assert.Equal(new Number(100), Wallet.Current);
            Assert.False(GameSession.Current.TutorialModel.Completed);
        }

        /// <summary>
        /// Starts as a new process would, with the cloud lock free: a session of this process torn down
        /// in the middle of an upload leaves it held.
        /// </summary>
        private static GameHost StartCloud(string folder = null)
        {
            // Reads the static cloud semaphore by reflection. Releasing it only when its count is
            // zero frees a held lock without adding a count to a free one.
            var semaphore = (SemaphoreSlim)typeof(CloudPersistence).GetField("semaphore", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            if (semaphore.CurrentCount == 0)
            {
                semaphore.Release();
            }
            return GameBoot.Start(folder);
        }

        private static string CloudFile(string folder) => Path.Combine(folder, "Cloud", "CloudSave.json");

        /// <summary>A game whose flush uploaded a save with 350 coins to the cloud file.</summary>
        private static string Uploaded()
        {
            var folder = GameBoot.NewDataFolder();
            var host = StartCloud(folder);
            // Waits for the start-up conflict check to finish before earning, so the flush below
            // can upload.
            Assert.True(host.RunUntil(() => !ApplicationSession.User.CloudPersistence.SaveConflictPending, 10));
            Wallet.Earn(new Number(250), CurrencyEarnSource.RewardedVideo);
            host.Execute("pause");
            // Waits until the cloud file shows 100 + 250 = 350, then lets one more second pass.
            Assert.True(host.RunUntil(() => SavedWallet(CloudFile(folder)) == 350, 10));
            host.Wait(1);
            return folder;
        }

        /// <summary>
        /// That game's cloud copy, as another device uploaded it, found by a new install: its local save is a
        /// new game's, with 100 coins and no sync metadata.
        /// </summary>
        private static string ConflictingSaves()
        {
            var folder = Uploaded();
            var cloud = JObject.Parse(File.ReadAllText(CloudFile(folder)));
            // A different device id on the cloud copy and no local save make the next start see a
            // new 100-coin game against a 350-coin cloud save.
            cloud["metadata"]["customData"][GameSaveMetadata.DEVICE_ID_KEY] = "another device";
            File.WriteAllText(CloudFile(folder), cloud.ToString());
            File.Delete(Path.Combine(folder, Persistence.GameSaveFileName));
            return folder;
        }

        /// <summary>Runs the action with the game's log written into the returned text.</summary>
        private static string Logged(Action action)
        {
            var log = new StringWriter();
            var error = Console.Error;
            // The game's log is written to the error stream, so it is captured here and restored
            // in finally, even when the action throws.
            Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(error);
            }
            return log.ToString();
        }

        [Fact]
        public void AFlushUploadsTheSaveToTheLocalCloudFileOfTheSignedInPlayer()
        {
            var folder = GameBoot.NewDataFolder();
            var host = StartCloud(folder);
            Assert.Equal(AuthState.Connected, ApplicationSession.User.FirebaseAuthState);
            Assert.True(host.RunUntil(() => !ApplicationSession.User.CloudPersistence.SaveConflictPending, 10));
            Wallet.Earn(new Number(250), CurrencyEarnSource.RewardedVideo);
            host.Execute("pause");
            Assert.True(host.RunUntil(() => SavedWallet(CloudFile(folder)) == 350, 10));
        }

        [Fact]
        public void TakingTheCloudSaveInAConflictReloadsTheSessionOnItAfterABackupAndEndsTheConflict()
        {
            var folder = ConflictingSaves();
            var host = StartCloud(folder);
            var session = GameSession.Current;
            Assert.True(host.RunUntil(() => GameHost.Find("CloudSaveUIView(Clone)") != null, 10));
            // The dialog shows both saves' coins: 350 in the cloud copy, 100 locally.
            Assert.Equal("<sprite name=Soft0>350.00", GameHost.Find("CloudSaveUIView(Clone)/cloudSaveInfo/currencyText").GetComponent<TMPro.TMP_Text>().text);
            Assert.Equal("<sprite name=Soft0>100.00", GameHost.Find("CloudSaveUIView(Clone)/localSaveInfo/currencyText").GetComponent<TMPro.TMP_Text>().text);
            Assert.Null(host.Execute("click CloudSaveUIView(Clone)/cloudSaveInfo"));
            host.Wait(0.5f);
            Assert.Null(host.Execute("click CloudSaveConfirmationUIView(Clone)/confirmButton"));
            // Taking the cloud save replaces the session, so the wait is for a new GameSession
            // with an initialized context.
            Assert.True(host.RunUntil(() => GameSession.Current != session && GameContext.Current?.Initialized == true, 10));
            Assert.Equal(new Number(350), Wallet.Current);
            Assert.Equal(350, SavedWallet(Path.Combine(folder, Persistence.GameSaveFileName)));
            // Exactly one ConflictDiscard backup file must exist in the Cloud folder.
            Assert.Equal(350, SavedWallet(Assert.Single(Directory.GetFiles(Path.Combine(folder, "Cloud"), "ConflictDiscard_*_CloudSave.json"))));

            host = StartCloud(folder);
            // Another start on the same folder finds no conflict and shows no dialog.
            Assert.True(host.RunUntil(() => !ApplicationSession.User.CloudPersistence.SaveConflictPending, 10));
            Assert.Null(GameHost.Find("CloudSaveUIView(Clone)"));
        }

        [Fact]
        public void KeepingTheLocalSaveInAConflictUploadsIt()
        {
            var folder = ConflictingSaves();
            var host = StartCloud(folder);
            var session = GameSession.Current;
            Assert.True(host.RunUntil(() => GameHost.Find("CloudSaveUIView(Clone)") != null, 10));
            Assert.Null(host.Execute("click CloudSaveUIView(Clone)/localSaveInfo"));
            host.Wait(0.5f);
            Assert.Null(host.Execute("click CloudSaveConfirmationUIView(Clone)/confirmButton"));
            // Keeping the local save uploads it, so the cloud file drops to 100 coins, and the
            // session is not replaced.
            Assert.True(host.RunUntil(() => SavedWallet(CloudFile(folder)) == 100, 10));
            Assert.Null(GameHost.Find("CloudSaveUIView(Clone)"));
            Assert.Same(session, GameSession.Current);
            Assert.Equal(new Number(100), Wallet.Current);
        }

        [Fact]
        public void ARestartAfterAnUploadShowsNoConflict()
        {
            var host = StartCloud(Uploaded());
            Assert.True(host.RunUntil(() => !ApplicationSession.User.CloudPersistence.SaveConflictPending, 10));
            Assert.Null(GameHost.Find("CloudSaveUIView(Clone)"));
        }

        /// <summary>
        /// The cloud copy is stamped as uploaded ten minutes ago, past the upload cooldown.
        /// </summary>
        [Fact]
        public void AFlushAfterTheUploadCooldownUploadsAgain()
        {
            var folder = Uploaded();
            var cloud = JObject.Parse(File.ReadAllText(CloudFile(folder)));
            // Stamps the copy's upload time ten minutes back, stored as a DateTime binary value.
            cloud["metadata"]["updatedtimeMillis"] = DateTime.UtcNow.AddMinutes(-10).ToBinary();
            File.WriteAllText(CloudFile(folder), cloud.ToString());
            var host = StartCloud(folder);
            Assert.True(host.RunUntil(() => !ApplicationSession.User.CloudPersistence.SaveConflictPending, 10));
            Wallet.Earn(new Number(50), CurrencyEarnSource.RewardedVideo);
            host.Execute("pause");
            // The flush after the cooldown uploads again: 350 + 50 = 400.
            Assert.True(host.RunUntil(() => SavedWallet(CloudFile(folder)) == 400, 10));
        }

        [Fact]
        public void APurchaseThatDoesNotCompleteIsNotBackedUp()
        {
            var folder = GameBoot.NewDataFolder();
            var host = StartCloud(folder);
            host.Execute("pause");
            host.Wait(1);
            var file = Path.Combine(folder, Persistence.GameSaveFileName);
            var save = JObject.Parse(File.ReadAllText(file));
            // Marks the main tutorial as completed in the paused save, and removes the Cloud
            // folder so no earlier backup is present.
            save.SelectToken("model.gameSessionData.tutorial.main")["completed"] = true;
            File.WriteAllText(file, save.ToString());
            Directory.Delete(Path.Combine(folder, "Cloud"), true);

            const string product = "fullScreenUIContainer/ShopUIView(Clone)/hardCurrencyIAPCategory/productsContainer/hardCurrencyIAPPrefab(Clone)";
            var log = Logged(() =>
            {
                host = StartCloud(folder);
                host.Wait(1);
                Assert.Null(host.Execute("click OpenShopButton"));
                Assert.Null(host.Execute("click " + product));
                host.Wait(1);
                // The first purchase fails and shows the error popup. The test module is then set
                // to pay the next purchase, and the product is clicked again.
                Assert.Null(host.Execute("click IAPPurchaseErrorPopupUIView(Clone)/button"));
                UnityEngine.Purchasing.StandardPurchasingModule.TestPaysNextPurchase = true;
                Assert.Null(host.Execute("click " + product));
                host.Wait(1);
            });
            // The log must show both failures, and no save backup line for either purchase.
            Assert.Contains("PaymentDeclined", log);
            Assert.Contains("SignatureInvalid", log);
            Assert.DoesNotContain("Save backup", log);
        }
    }
}
