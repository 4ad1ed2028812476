/*
 * Backs up the game save when a purchase completes or a cloud conflict discards a save. The
 * constructor subscribes to the session's events and Dispose unsubscribes from them.
 */
using System;
using System.Threading.Tasks;

public class CloudBackupManager : IDisposable
{
    public CloudBackupManager()
    {
        GameSession.Current.CloudSaveManager.Model.OnCloudSaveConflict += OnConflictSaveDiscarded;
        GameSession.Current.IAPManager.FulfillmentManager.OnPurchaseCompleted += OnPurchaseCompleted;
    }

    private void OnPurchaseCompleted(bool restoring)
    {
        // Restored purchases make no backup. The live save is cloned so later edits don't change
        // what gets written.
        if(!restoring)
        {
            Task.Run(()
            =>
            {
                return ApplicationSession.User.CloudPersistence?.BackupSaveAsync(Persistence.GameSaveFile.Clone(), "IAP");
            });
        }
    }

    private void OnConflictSaveDiscarded(GameSaveFile save)
    {
        Task.Run(()
        =>
        {
            // The prefix carries the UTC time to the second, so repeated discards get backup names
            // that differ.
            return ApplicationSession.User.CloudPersistence?.BackupSaveAsync(save, $"ConflictDiscard_{DateTime.UtcNow.ToString("yyMMddHHmmss")}");
        });
    }

    public void Dispose()
    {
        if(GameSession.Current != null)
        {
            GameSession.Current.IAPManager.FulfillmentManager.OnPurchaseCompleted -= OnPurchaseCompleted;
            GameSession.Current.CloudSaveManager.Model.OnCloudSaveConflict -= OnConflictSaveDiscarded;
        }
    }
}
