/*
 * Load reads a save file and deserializes it. Unless told to skip, it migrates the model on the
 * main thread and then returns it with the loaded version and the migration info. A missing or
 * unreadable file is not an error: it yields a result with no save and the zero version. Write
 * creates the target directory first.
 */
using System.IO;
using System.Threading.Tasks;
using Lormero.Ads.Utils;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Reads and writes save files under Application.persistentDataPath; paths are relative to it.
/// </summary>
public static class PersistenceFileManager
{
    public static async Task<GameSaveLoadResult> Load(string path, bool skipMigration)
    {
        string json = await ReadText(path);
        GameSaveFile saveFile = null;
        try
        {
            // A null json, which comes from a missing file, gives no save without any parse
            // attempt; a parse failure is logged and also gives no save.
            saveFile = json == null ? null : JsonConvert.DeserializeObject<GameSaveFile>(json);
        }
        catch (JsonException ex)
        {
            Debug.LogError($"Failed to read game save {path}.");
            Debug.LogException(ex);
        }

        if (saveFile == null)
        {
            return new GameSaveLoadResult(null, SemanticVersion.ZeroVersion, new IMigrationInfo[0]);
        }

        if (skipMigration)
        {
            return new GameSaveLoadResult(saveFile, saveFile.Model.Version, new IMigrationInfo[0]);
        }

        // The raw JSON is passed along with the model, and the migrated model then replaces the
        // file's model.
        var migration = await MainThread.ScheduleTask(() => GameSaveMigration.Migrate(json, saveFile.Model));
        saveFile.SetMigratedModel(migration.GameSave);
        return new GameSaveLoadResult(saveFile, migration.LoadedVersion, migration.MigrationsInfo);
    }

    public static async Task<T> Read<T>(string path)
    {
        string json = await ReadText(path);
        return json == null ? default : JsonConvert.DeserializeObject<T>(json);
    }

    public static Task Write(string path, GameSaveFile saveFile)
    {
        string fullPath = GetFullPath(path);
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
        return File.WriteAllTextAsync(fullPath, saveFile.ToJson());
    }

    public static Task Delete(string path)
    {
        File.Delete(GetFullPath(path));
        return Task.CompletedTask;
    }

    private static async Task<string> ReadText(string path)
    {
        string fullPath = GetFullPath(path);
        return File.Exists(fullPath) ? await File.ReadAllTextAsync(fullPath) : null;
    }

    private static string GetFullPath(string path)
    {
        return Path.Combine(Application.persistentDataPath, path);
    }
}
