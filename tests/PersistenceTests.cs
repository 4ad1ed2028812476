/*
 * Checks that the game save survives a flush and reload, that a 0.9.0 save migrates step by step
 * to the current version, that settings are kept in PlayerPrefs, and that a cloud save written by
 * another device is flagged as a conflict. Persistence works with tasks that finish only as the
 * player loop advances, so Run steps frames until a task completes.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Lormero.Host;
using Lormero.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    [Collection("engine")]
    public class PersistenceTests
    {
        private static string NewDataFolder() => Path.Combine(Path.GetTempPath(), "lormero-tests", Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Steps the player loop one frame at a time, for up to 2000 frames, until the task
        /// completes. GetResult then rethrows any exception the task ended with.
        /// </summary>
        private static void Run(Task task)
        {
            for (int i = 0; i < 2000 && !task.IsCompleted; i++)
            {
                PlayerLoop.Step(GameHost.FrameTime);
            }
            task.GetAwaiter().GetResult();
        }

        [Fact]
        public void FlushedSaveLoadsBackEqual()
        {
            string folder = NewDataFolder();
            GameHost.Start(folder);
            var model = Persistence.GameSaveFile.Model;
            model.PlayerModel.HardCurrency.Current = 42;
            // Gives the save a second city with two workstations and income level 7 on the second
            // one, so the reload also covers a context added after start.
            model.CreateGameContextModel(MapId.Map1, new[] { WorkstationId.Workstation1, WorkstationId.Workstation2 }).Attractions[1].IncomeLevel = 7;
            model.UpdateVersionHistory();

            Run(Persistence.Flush());
            string written = File.ReadAllText(Path.Combine(folder, Persistence.GameSaveFileName));
            Run(Persistence.Load());

            // Load has to replace the model instance, and its JSON has to match the flushed file
            // text exactly. The load is also expected to run no migrations.
            Assert.NotSame(model, Persistence.GameSaveFile.Model);
            Assert.Equal(written, Persistence.GameSaveFile.ToJson());
            Assert.Equal(42, Persistence.GameSaveFile.Model.PlayerModel.HardCurrency.Current);
            Assert.Equal(7, Persistence.GameSaveFile.Model.GameContextsData[MapId.Map1].Attractions[1].IncomeLevel);
            Assert.Empty(Persistence.MigrationsInfo);
        }

        [Fact]
        public void SaveOfVersion0_9_0LoadsThroughEveryMigration()
        {
            string folder = NewDataFolder();
            Directory.CreateDirectory(folder);
            // The shape of a 0.9.0 save: the entrance is one of the attractions, and there is no tutorial section.
            File.WriteAllText(Path.Combine(folder, Persistence.GameSaveFileName), @"{""model"": {""id"": ""old"", ""version"": {""minor"": 9},
                ""playerModel"": {""hardCurrency"": {""current"": 10, ""totalEarned"": 10}, ""softCurrencyWallets"": [{""key"": 0, ""value"": {""current"": 500, ""totalEarned"": 900}}]},
                ""analyticsModel"": {}, ""gameSessionData"": {},
                ""gameContextModels"": [{""key"": 0, ""value"": {""id"": 0,
                    ""attractions"": [{""id"": 1, ""incomeLevel"": 5, ""capacityLevel"": 3, ""queueLevel"": 2}, {""id"": 2, ""incomeLevel"": 120, ""capacityLevel"": 2, ""queueLevel"": 2}],
                    ""epicUpgrades"": {""upgrades"": [{""key"": 0, ""value"": 2}]}}}],
                ""versionHistory"": [{""minor"": 9}]}}");

            GameHost.Start(folder);
            var model = Persistence.GameSaveFile.Model;

            Assert.Equal(new SemanticVersion(0, 9, 0), Persistence.LoadedVersion);
            // Every migration after 0.9.0 runs, in version order, and each one is recorded in
            // MigrationsInfo.
            Assert.Equal(new[] { "0.10.0", "0.13.0", "0.14.0", "0.19.0", "1.1.0" }, Persistence.MigrationsInfo.Select(x => x.MigrationVersion.ToString()));
            Assert.Equal(ApplicationSession.Version, model.Version);
            // 0.10.0: the entrance levels come from the old attraction entry.
            var entrance = model.GameContextsData[MapId.Map0].Entrance;
            Assert.Equal((5, 3), (entrance.RoundTimeLevel, entrance.QueueLevel));
            // 0.13.0 and 0.19.0: the tutorials and the schedule tutorial count as done.
            Assert.True(model.GameSessionData.Tutorial.Main.Completed);
            Assert.Equal(6, model.GameSessionData.Tutorial.Dynamic.Steps.Count(x => x.Completed));
            Assert.True(model.GameSessionData.SportsCalendar.WasTutorialScheduleTriggered);
            // 0.14.0 gives 3 crystals for income level 120; 1.1.0 refunds 25 + 75 for epic upgrade 0 at level 2.
            Assert.Equal(10 + 3 + 100, model.PlayerModel.HardCurrency.Current);
            Assert.Equal(true, Persistence.MigrationsInfo.Last().Info[Migration.Version_1_1_0.REFUNDED_KEY]);
            Assert.Empty(model.GameContextsData[MapId.Map0].EpicUpgrades.Upgrades);
        }

        [Fact]
        public void ToggledSettingIsKeptInPlayerPrefs()
        {
            // A new persistentDataPath gives this test its own playerprefs.json.
            Application.persistentDataPath = NewDataFolder();
            JsonSerializationInitializer.Initialize();
            var settings = new GameSettingsModel(new GameSettingsData());
            settings.ToggleSound(false);
            settings.ToggleHighPerformance(true);
            PlayerPrefs.Save();

            // The settings are stored as a JSON string under SettingsKey inside playerprefs.json,
            // so they are parsed a second time into GameSettingsData.
            string saved = (string)JObject.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerprefs.json")))[Persistence.SettingsKey];
            var reread = new GameSettingsModel(JsonConvert.DeserializeObject<GameSettingsData>(saved));

            Assert.False(reread.IsSoundActive);
            Assert.True(reread.IsHighPerformanceActive);
            // Music was never toggled, and it reads back as active.
            Assert.True(reread.IsMusicActive);
        }

        [Fact]
        public void CloudSaveFromAnotherDeviceConflicts()
        {
            GameHost.Start(NewDataFolder());
            DateTime now = DateTime.UtcNow;
            // Builds a save file whose metadata carries the device id, with now as its creation
            // time and the given time as its update time.
            GameSaveFile Save(string device, DateTime updated) => new GameSaveFile(new GameSaveModel(),
                new GameSaveMetadata("save", now.ToBinary(), updated.ToBinary(), new() { [GameSaveMetadata.DEVICE_ID_KEY] = device }));
            Run(Persistence.Overwrite(Save("phone", now)));
            ApplicationSession.User.SignIn();
            var cloudSave = new CloudSaveModel(ApplicationSession.User, ApplicationSession.AppTrackingTransparencyManager.Model);
            GameSaveFile conflict = null;
            cloudSave.OnCloudSaveConflict += save => conflict = save;

            // A save from the same device that is an hour older is not a conflict.
            cloudSave.ValidateIncomingCloudSave(Save("phone", now.AddHours(-1)));
            Assert.Null(conflict);

            var other = Save("tablet", now.AddHours(-1));
            // A save from another device is raised through OnCloudSaveConflict and held as
            // PendingSave.
            cloudSave.ValidateIncomingCloudSave(other);
            Assert.Same(other, conflict);
            Assert.Same(other, cloudSave.PendingSave);
            cloudSave.Dispose();
        }
    }
}
