/*
 * Reads a JSON text asset from Unity's Resources into a notification model and exposes its entries
 * as a read-only list. A lazily created shared instance loads on first access. Callers can request
 * a random entry of a given notification type.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LocalNotificationDatabase
{
    /// <summary>
    /// Unity resolves this path relative to a Resources folder, without the file extension.
    /// </summary>
    private const string Path = "LocalNotifications/local-notifications";

    private LocalNotificationModel database;

    public IReadOnlyList<LocalNotificationDatabaseEntry> LocalNotifications => database.LocalNotifications;

    private static LocalNotificationDatabase instance;

    public static LocalNotificationDatabase Instance
    {
        get
        {
            if (instance == null)
                instance = new LocalNotificationDatabase();

            return instance;
        }
    }

    public LocalNotificationDatabase()
    {
        Load();
    }

    /// <summary>
    /// Called by the constructor, and can be called again to replace the model with the asset's
    /// current contents.
    /// </summary>
    public void Load()
    {
        var json = Resources.Load<TextAsset>(Path).text;
        database = JsonConvert.DeserializeObject<LocalNotificationModel>(json);
    }

    public LocalNotificationDatabaseEntry GetRandomNotification(LocalNotificationType type)
    {
        // Only entries of the requested type are candidates for the random pick.
        return LocalNotifications.Where(x => x.NotificationType == type).Random();
    }
}
