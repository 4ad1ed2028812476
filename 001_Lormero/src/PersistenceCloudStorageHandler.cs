/*
 * Derives a user's storage paths from a root and a user id. Also turns save JSON into a
 * GameSaveModel, running migration on the main thread unless told to skip it.
 */
using System.Threading.Tasks;
using UnityEngine;
using System;
using System.IO;
using Newtonsoft.Json;
using Lormero.Ads.Utils;

public class PersistenceCloudStorageHandler
{
    public readonly string Directory;
    public readonly string DefaultFilePath;
    public readonly string UserId;
    public readonly string DefaultFileName;

    public PersistenceCloudStorageHandler(string root, string userId)
    {
        UserId = userId;
        // Example: root user/ and id abc give directory user/abc and file path
        // user/abc/CloudSave_abc.
        Directory = Path.Combine(root, userId);
        DefaultFileName = $"CloudSave_{userId}";
        DefaultFilePath = Path.Combine(Directory, DefaultFileName);
    }

    private async Task<GameSaveModel> ReadSaveAsync(string saveFile, bool skipMigration)
    {
        GameSaveModel model = JsonConvert.DeserializeObject<GameSaveModel>(saveFile);

        // When parsing yields null, migration is skipped and null is returned. Migration receives
        // both the raw JSON and the parsed model.
        if (model != null && !skipMigration)
        {
            var migration = await MainThread.ScheduleTask(() => GameSaveMigration.Migrate(saveFile, model));
            model = migration.GameSave;
        }

        return model;
    }
}
