/*
 * Static entry point for the local game save and for small values kept in PlayerPrefs. Load asks
 * PersistenceFileManager to read the file at TargetPath, migrating it unless told to skip. It then
 * keeps the save file, its version and the migration info in static fields. Overwrite, Flush and
 * Delete act on the same path. Flush also stamps the running app version and requests a cloud
 * upload. Call Load before reading LoadedVersion or MigrationsInfo; otherwise they log an error
 * and return their defaults.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Lormero.Ads.Utils;

public static class Persistence
{
    public const string UserIdKey = "UserId";
    public const string SettingsKey = "Settings";
    public const string GameSaveFileName = "ActiveSave.json";

    static SemanticVersion loadedVersion = SemanticVersion.ZeroVersion;
    static IReadOnlyList<IMigrationInfo> migrationsInfo = new MigrationInfo[0];
    
    static GameSettingsData SettingsCache = null;

    /// <summary>
    /// True only while Load awaits the file manager, so a second Load started before the first
    /// finishes throws instead of interleaving.
    /// </summary>
    static bool loadingGameSaveFile = false;

    public static string OverrideGameSavePath  { get; set; }
    public static GameSaveMetadata LocalMeta => GameSaveFile?.Metadata;
    public static GameSaveFile GameSaveFile { get; private set; }
    public static SemanticVersion LoadedVersion
    {
        get
        {
            if (GameSaveFile == null)
                Debug.LogError("Failed to get LoadedVersion. Reason: no game file loaded");
            return loadedVersion;
        }
    }
    public static IReadOnlyList<IMigrationInfo> MigrationsInfo
    {
        get
        {
            if (GameSaveFile == null)
                Debug.LogError("Failed to get MigrationsInfo. Reason: no game file loaded");
            return migrationsInfo;
        }
    }

    /// <summary>
    /// Saves go to OverrideGameSavePath when it is set, otherwise to the fixed file name.
    /// </summary>
    static string TargetPath => OverrideGameSavePath ?? GameSaveFileName;

    /// <summary>
    /// Loads and sets the game file.
    /// 
    /// First loads the json from the device storage and then conditionally run migration if necessary.
    /// </summary>
    public static async Task Load(bool skipMigration = false)
    {
        if (loadingGameSaveFile)
            throw new InvalidOperationException("GameSaveFile is being loaded.");

        loadingGameSaveFile = true;
        try
        {
            GameSaveLoadResult loadResult = await PersistenceFileManager.Load(TargetPath, skipMigration);
            GameSaveFile = loadResult.SaveFile;
            loadedVersion = loadResult.Version;
            migrationsInfo = loadResult.MigrationsInfo;
        }
        finally
        {
            loadingGameSaveFile = false;
        }

        // When the manager returns no save, a new model stamped with the current app version is
        // used, so GameSaveFile is non-null after Load returns normally.
        if (GameSaveFile == null)
        {
            GameSaveFile = new GameSaveFile(new GameSaveModel { Version = ApplicationSession.Version });
        }
    }

    /// <summary>
    /// Overwrites the game file with the given one.
    /// </summary>
    public static async Task Overwrite(GameSaveFile gameSaveFile)
    {
        if (gameSaveFile == null)
        {
            Debug.LogException(new ArgumentNullException(nameof(gameSaveFile)));
            return;
        }

        // While the write runs, GameSaveFile is null, so a concurrent Flush skips writing and
        // LocalMeta is null. If the write throws, it stays null.
        GameSaveFile = null;
        await Task.Run(() => PersistenceFileManager.Write(TargetPath, gameSaveFile));
        GameSaveFile = gameSaveFile;
    }

    /// <summary>
    /// PlayerPrefs and local GameSaveFile is written to disk.
    /// </summary>
    public static async Task Flush(bool forceUpload = false)
    {
        // Unity only allows PlayerPrefs on the main thread, so Save is scheduled there and awaited
        // before the file write.
        await MainThread.ScheduleTask(() => PlayerPrefs.Save());
        
        if (GameSaveFile != null)
        {
            GameSaveFile.Model.Version = ApplicationSession.Version;
            await PersistenceFileManager.Write(TargetPath, GameSaveFile);
            // The upload is started but not awaited. forceUpload becomes IgnoreCooldown, and
            // nothing happens when there is no user or cloud persistence.
            ApplicationSession.User?.CloudPersistence?.UploadSaveAsync(new CloudPersistenceUploadOptions
            {
                IgnoreCooldown = forceUpload
            });
        }
    }

    /// <summary>
    /// Reset the game file.
    /// </summary>
    public static Task Delete()
    {
        GameSaveFile = null; 
        return PersistenceFileManager.Delete(TargetPath);
    }

    public static GameSettingsData LoadSettings()
    {
        // The first call reads PlayerPrefs, falling back to new defaults when the key is missing.
        // Later calls return that same cached instance.
        if (SettingsCache == null)
        {
            SettingsCache = LoadJsonFromPlayerPrefs<GameSettingsData>(SettingsKey) ?? new GameSettingsData();
        }
        
        return SettingsCache;
    }

    public static void UpdateSettings(GameSettingsData settings)
    {
        // Only PlayerPrefs is written here, and it reaches disk on the next Flush. SettingsCache
        // is not replaced, so LoadSettings keeps returning the instance it cached.
        PlayerPrefs.SetString(SettingsKey, JsonConvert.SerializeObject(settings));
    }

    public static void UpdateLastUsedUserId(string userId)
    {
        PlayerPrefs.SetString(UserIdKey, userId);
    }

    public static string GetLastKnownUserId()
    {
        try
        {
            return PlayerPrefs.GetString(UserIdKey);
        }
        catch (Exception ex)
        {
            // Unity throws when PlayerPrefs is read off the main thread; this path logs that and
            // returns null.
            Debug.LogError("GetKnownUserId can only be called from the main thread");
            Debug.LogException(ex);
            return null;
        }
    }

    static T LoadJsonFromPlayerPrefs<T>(string key)
    {
        T settings = default;

        // A missing key yields default(T), which is null for reference types.
        if (PlayerPrefs.HasKey(key))
        {
            settings = JsonConvert.DeserializeObject<T>(PlayerPrefs.GetString(key));
        }

        return settings;
    }
}
