/*
 * Detects a cloud save that conflicts with the local one and lets the UI resolve it. On a
 * connected, non-Facebook login with no local save metadata, it fetches the latest cloud save and
 * checks it on the main thread. A conflict stores that save in PendingSave and raises
 * OnCloudSaveConflict. ApplyCloudSave then reloads with it, while DiscardCloudSave uploads the
 * local save instead, and both clear the pending-conflict flag. CanShowPopup is held back until
 * App Tracking Transparency consent is known.
 */
using System;
using System.Threading.Tasks;
using Lormero.Ads.Core;
using UnityEngine;
using UnityEngine.Purchasing;
using Lormero.Ads.Utils;

public class CloudSaveModel : IDisposable
{
    public event Action<GameSaveFile> OnCloudSaveConflict;
    public event Action<bool> OnPopupExhibitionEnabled;

    private readonly User user;
    private readonly IAppTrackingTransparencyModel att;

    /// <summary>
    /// When this property is true it's expected that the UI will show the cloud save popup with the options to overwrite.
    /// </summary>
    public bool HasPendingConflict => PendingSave != null;
    public GameSaveFile PendingSave { get; private set; }

    /// <summary>
    /// Becomes true once ATT consent is known, either at construction or on the first permission
    /// status change, and is never set back to false.
    /// </summary>
    public bool CanShowPopup { get; private set; }

    public CloudSaveModel(User user, IAppTrackingTransparencyModel att)
    {
        this.user = user;
        this.att = att;
        user.OnFirebaseAuthStateChange += OnUserAuthStateChange;
        if (att.IsConsentDefined)
        {
            CanShowPopup = true;
        }
        else
        {
            att.OnPermissionStatusChanged += HandleATTStatusChanged;
        }
        // Running the handler with the current state covers a user who is already connected when
        // the model is created.
        OnUserAuthStateChange(user.FirebaseAuthState);
    }

    public void ValidateIncomingCloudSave(GameSaveFile gameSave, bool debug = false)
    {
        MainThread.Schedule(() =>
        {
            // With no local save the check is false, so the incoming save is accepted without a
            // conflict. The debug argument forces the conflict path.
            if ((Persistence.GameSaveFile?.ConflictsWithCloud(gameSave) ?? false) || debug)
            {
                PendingSave = gameSave;
                OnCloudSaveConflict?.Invoke(gameSave);
            }
            else
            {
                user.CloudPersistence.SaveConflictPending = false;
                if (Persistence.LoadedVersion < ApplicationSession.Version)
                {
                    // Save file is outdated, forcing a flush.
                    try
                    {
                        _ = Task.Run(() => Persistence.Flush(true));
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }

        });
    }

    /// <summary>
    /// Applies the latest conflicting save which will be used by the application next time it's loaded.
    /// </summary>
    public void ApplyCloudSave()
    {
        if (user.CloudPersistence != null)
        {
            // With cloud persistence present, the flag must still be set, so a second call does
            // nothing. Without cloud persistence, only PendingSave is checked.
            if (!user.CloudPersistence.SaveConflictPending)
            {
                return;
            }

            user.CloudPersistence.SaveConflictPending = false;
        }

        if (PendingSave == null)
        {
            return;
        }

        GameSession.Current.NotificationPermissionManager.Model.AskForPermission();
        ApplicationSession.ReloadWithNewSave(PendingSave);
    }

    /// <summary>
    /// Discards the conflicting save and overwrites the cloud saved with the current local.
    /// </summary>
    public void DiscardCloudSave()
    {
        if (!user.CloudPersistence.SaveConflictPending)
        {
            return;
        }

        // Clearing the flag before the upload means a repeated call returns early instead of
        // starting another upload.
        user.CloudPersistence.SaveConflictPending = false;
        try
        {
            _ = Task.Run(() => ApplicationSession.User.CloudPersistence?.UploadSaveAsync(CloudPersistenceUploadOptions.IgnoreAll));
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    private async void OnUserAuthStateChange(AuthState authState)
    {
        // Only the Connected state on a platform other than Facebook starts a cloud check. Other
        // states leave the flag as it is.
        if (authState != AuthState.Connected || ApplicationSession.Firebase.Auth.ConnectedPlatform == SocialPlatform.Facebook)
        {
            return;
        }

        if (user.CloudPersistence == null)
        {
            Debug.LogException(new InvalidOperationException("Logged in but cloud persistence is null."));
            return;
        }

        if (Persistence.GameSaveFile.Metadata != null)
        {
            // Since a saved file exists and contains metadata tags, the cloud can safely be written even if the session was recovered.
            user.CloudPersistence.SaveConflictPending = false;
        }
        else
        {
            GameSaveFile gameSave = await Task.Run(() => user.CloudPersistence.GetLatestSaveAsync(false));
            // A null result means the cloud has no save, so nothing can conflict and the flag is
            // cleared.
            if (gameSave != null)
            {
                ValidateIncomingCloudSave(gameSave);
            }
            else
            {
                user.CloudPersistence.SaveConflictPending = false;
            }
        }
    }

    private void HandleATTStatusChanged(bool hasPermission)
    {
        // The handler removes itself, so only the first status change counts, and the permission
        // value itself is ignored.
        att.OnPermissionStatusChanged -= HandleATTStatusChanged;
        CanShowPopup = true;
        OnPopupExhibitionEnabled?.Invoke(CanShowPopup);
    }

    public void Dispose()
    {
        att.OnPermissionStatusChanged -= HandleATTStatusChanged;
        user.OnFirebaseAuthStateChange -= OnUserAuthStateChange;
    }
}
