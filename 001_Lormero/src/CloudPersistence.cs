/*
 * Keeps the cloud-bound game save as a JSON cache file under the Cloud folder, mirrored in memory
 * by localCache. Every write and read passes the shared validation checks first. Uploads stamp the
 * save with fresh metadata and write the cache file, and for the live save they also flush local
 * persistence. Backups write a prefixed copy instead. Initialize must run first to load the cache.
 * Uploads stay refused until a download succeeds or the conflict flag is cleared, because both
 * flags start true.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Threading;
using System.IO;
using System.Collections.Generic;
using System;
using UnityEngine;
using Lormero.Ads.Utils;

/// <summary>
/// Lets a caller skip the cooldown check and the wait-for-download check in
/// ValidateUploadOperation. The default value skips neither.
/// </summary>
public struct CloudPersistenceUploadOptions
{
    public bool IgnoreCooldown { get; set; }
    public bool IgnoreWaitForDownloadFirst { get; set; }

    public static readonly CloudPersistenceUploadOptions IgnoreAll = new CloudPersistenceUploadOptions
    {
        IgnoreCooldown = true,
        IgnoreWaitForDownloadFirst = true
    };
}

public class CloudPersistence: IDisposable
{
    private const string CLOUD_BUCKET_ROOT = "user/";
    private const string SAVE_PATH = "Cloud/";
    private const string OPERATION_FAIL_WARNING = "Failed to do cloud save operation. Reason: ";
    private const string UPLOAD_FAIL_WARNING = "Failed to upload cloud save. Reason: ";

    private readonly PersistenceCloudStorageHandler UserBucket;
    private readonly IDictionary<string, string> CustomMetadata;
    private readonly bool isAdmin;

    private GameSaveFile localCache;

    public string UserId => UserBucket.UserId;
    private readonly TimeSpan UploadCooldown = TimeSpan.FromSeconds(Settings.FirebaseSettings.CLOUD_UPLOAD_COOLDOWN);
    /// <summary>
    /// Both flags start true, so normal uploads are refused until GetLatestSaveAsync succeeds or
    /// SaveConflictPending is set to false.
    /// </summary>
    private bool downloadPending = true;
    private bool saveConflictPending = true;
    /// <summary>
    /// Duration makes the gap absolute, so a stamp in the future also counts. With no cached
    /// metadata the subtraction is null, the pattern fails and there is no cooldown. Example: with
    /// a 30 second cooldown and a stamp 10 seconds old, 10 &lt; 30, so uploads are on cooldown.
    /// </summary>
    private bool SaveUploadOnCooldown => (DateTime.UtcNow - localCache?.Metadata?.UpdatedTimeUtc)?.Duration() is TimeSpan LastUploaded && LastUploaded < UploadCooldown;
    /// <summary>
    /// Setting this to false also clears downloadPending. Setting it to true leaves downloadPending
    /// as it is.
    /// </summary>
    public bool SaveConflictPending { get { return saveConflictPending; } set { if (!value) { downloadPending = false; }  saveConflictPending = value; } }

    private static readonly string LocalFilePath = Path.Combine(SAVE_PATH, "CloudSave.json");
    /// <summary>
    /// Static, so all instances share one lock and the guarded upload, backup and download paths
    /// run one at a time.
    /// </summary>
    private static readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

    public CloudPersistence(string firebaseId, bool isAdmin = false)
    {
        this.isAdmin = isAdmin;
        UserBucket = new PersistenceCloudStorageHandler(CLOUD_BUCKET_ROOT, firebaseId);
        CustomMetadata = new Dictionary<string, string>(2)
        {
            { GameSaveMetadata.DEVICE_ID_KEY, SystemInfo.deviceUniqueIdentifier },
            { GameSaveMetadata.USER_ID_KEY, firebaseId }
        };
    }

    public async Task Initialize()
    {
        // Until this finishes, localCache is null, so the cooldown never applies and reads return
        // null.
        localCache = await PersistenceFileManager.Read<GameSaveFile>(LocalFilePath);
    }

    public async Task<bool> OverwiteCloudSaveAsync(GameSaveFile save, CloudPersistenceUploadOptions options = default)
    {
       return await SendCloudSave(save, options);
    }

    public async Task<bool> UploadSaveAsync(CloudPersistenceUploadOptions options = default)
    {
        return await SendCloudSave(Persistence.GameSaveFile, options);
    }

    public async Task<bool> BackupSaveAsync(GameSaveFile saveFile, string customPrefix)
    {
        // The clone is taken before waiting on the lock, so changes made to the source while
        // waiting don't reach the backup.
        GameSaveFile saveFileClone = saveFile.Clone();

        var options = CloudPersistenceUploadOptions.IgnoreAll;
        await semaphore.WaitAsync();
        try
        {
            // IgnoreAll plus ignoreConflict leave only the sign-in and Facebook checks, so a
            // backup goes through even during a cooldown or a pending conflict.
            if(!ValidateUploadOperation(options, true))
            {
                return false;
            }
            // Example: the prefix IAP gives IAP_CloudSave.json in the Cloud folder. The main cache
            // file and localCache are left untouched.
            await PersistenceFileManager.Write(Path.Combine(SAVE_PATH, $"{customPrefix}_{Path.GetFileName(LocalFilePath)}"), saveFileClone);
        }
        finally
        {
            semaphore.Release();
        }
        
        Debug.Log("Save backup uploaded successfully!");

        return true;
    }

    private async Task<bool> SendCloudSave(GameSaveFile customSave, CloudPersistenceUploadOptions options = default)
    {
        // This first check runs outside the lock so that refused calls return without waiting.
        if (!ValidateUploadOperation(options))
        {
            return false;
        }

        await semaphore.WaitAsync();
        try
        {
            // Checked again once the lock is held, since another upload may have changed the
            // cooldown stamp or the flags in the meantime.
            if (!ValidateUploadOperation(options))
            {
                return false;
            }
            var save = customSave;

            DateTime now = DateTime.UtcNow;
            // The save is stamped on the main thread, where the game reads it, with the device and
            // user ids of CustomMetadata.
            await MainThread.ScheduleTask(() =>
            {
                // Keeps the existing creation time if there is one, otherwise uses now; the update
                // time is always now. The metadata gets its own copy of the dictionary.
                save.SetMetadata(new GameSaveMetadata(UserBucket.DefaultFileName, (save.Metadata?.CreationTimeUtc ?? now).ToBinary(), now.ToBinary(), new Dictionary<string, string>(CustomMetadata)));
            });

            // The cache takes the stamped save before the write, so the cooldown runs from this
            // upload.
            localCache = save;
            await PersistenceFileManager.Write(LocalFilePath, save);
            if (save == Persistence.GameSaveFile)
            {
                // The local save is written with its stamp too, so the next start finds it in step
                // with the cloud copy.
                await Persistence.Flush();
            }
            Debug.Log("Cloud save successfully uploaded");
            return true;
        }
        catch (Exception ex)
        {
            Debug.LogError("Failed to upload cloud save.");
            Debug.LogException(ex);
            return false;
        }
        finally
        {
            semaphore.Release();
        }
    }

    public async Task<GameSaveFile> GetLatestSaveAsync(bool forceFetch = false)
    {
        // On a failed sign-in check, or when the live save already has metadata and no fetch is
        // forced, the cached copy is returned without taking the lock.
        if(!ValidateDownloadOperation(forceFetch))
        {
            return localCache?.Clone();
        }

        await semaphore.WaitAsync();
        try
        {
            GameSaveFile output = await GetLatestSaveAsyncUnsafe(forceFetch);
            // Only a successful fetch clears the download wait. The catch path leaves normal
            // uploads blocked.
            downloadPending = false;
            return output;
        }
        catch(Exception ex)
        {
            Debug.LogError("Failed to download cloud save Ex: " + ex);
            Debug.LogException(ex);
            return localCache?.Clone();
        }
        finally
        {
            semaphore.Release();
        }
    }

    public async Task<GameSaveFile> GetLatestSaveAsyncUnsafe(bool forceFetch = false)
    {
        // Takes no lock itself. Both branches return a clone of the cache, or null when none is
        // loaded.
        if(!ValidateDownloadOperation(forceFetch))
        {
            return localCache?.Clone();
        }

        return localCache?.Clone();
    }

    public async Task WipeCache()
    {
        await WipeFileCache();
        // With localCache null the cooldown no longer applies until the next upload.
        localCache = null;
    }

    public static async Task WipeFileCache()
    {
        // Removes only the file. Any instance's localCache stays as it is.
        await PersistenceFileManager.Delete(LocalFilePath);
    }
    private bool ValidateBaseOperation()
    {
        // Admin instances skip the platform sign-in check. The Facebook rule applies to every
        // instance.
        if (!isAdmin && !ApplicationSession.User.AuthHandler.PlatformAuth.Authenticated)
        {
            Debug.LogWarning(OPERATION_FAIL_WARNING + "Platform Auth State:" + ApplicationSession.User.AuthHandler.PlatformAuth.State);
            return false;
        }

        if(ApplicationSession.Firebase.Auth.ConnectedPlatform == SocialPlatform.Facebook)
        {
            Debug.Log(OPERATION_FAIL_WARNING + "No cloud save available for Facebook");
            return false;
        }

        return true;
    }

    private bool ValidateDownloadOperation(bool forceFetch)
    {
        if(!ValidateBaseOperation())
        {
            return false;
        }

        // A live save that already carries metadata is not fetched again unless forceFetch is set.
        if (Persistence.GameSaveFile.Metadata != null && !forceFetch)
        {
            return false;
        }

        return true;
    }

    private bool ValidateUploadOperation(CloudPersistenceUploadOptions options, bool ignoreConflict = false)
    {
        if(!ValidateBaseOperation())
        {
            return false;
        }

        // The checks run in order: sign-in, cooldown, download wait, then conflict. The first
        // failure returns false.
        if (!options.IgnoreCooldown && SaveUploadOnCooldown)
        {
            return false;
        }

        if(downloadPending && !options.IgnoreWaitForDownloadFirst)
        {
            Debug.LogWarning(UPLOAD_FAIL_WARNING + "Waiting for download");
            return false;
        }

        // Only backups pass ignoreConflict, since the options have no field for it.
        if(!ignoreConflict && SaveConflictPending)
        {
            Debug.LogWarning(UPLOAD_FAIL_WARNING + "Cloud save conflict pending.");
            return false;
        }

        return true;
    }

    public void Dispose()
    {
        // The deletion is queued on the thread pool and not awaited, so Dispose returns before the
        // file is gone.
        Task.Run(() => PersistenceFileManager.Delete(LocalFilePath));
    }
}
