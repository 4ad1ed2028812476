// Stands in for the UTNotifications plugin's Manager: no system notifications; scheduled ones are kept in
// Manager.Instance.Scheduled and logged. Initialize stands for the device's permission dialog, answered yes: the
// answer is kept in the data folder, and notifications are allowed there once it is.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UTNotifications
{
    public class Manager
    {
        public delegate void OnNotificationClickedHandler(ReceivedNotification notification);

        private static Manager instance;
        public static Manager Instance => instance ?? (instance = new Manager());

        public event OnNotificationClickedHandler OnNotificationClicked;

        /// <summary>The notifications waiting to be shown, one per id.</summary>
        public readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();
        public int Badge { get; private set; }
        public bool Initialized { get; private set; }

        private static string PermissionFile => Path.Combine(Application.persistentDataPath, "notifications-allowed");

        public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
        {
            if (!NotificationsAllowed())
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(PermissionFile, "allowed");
                Debug.Log("UTNotifications: the device asked for permission and the player allowed notifications.");
            }
            Initialized = true;
            return true;
        }

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1)
        {
            Scheduled.RemoveAll(n => n.Notification.id == id);
            Scheduled.Add(new ScheduledNotification(DateTime.UtcNow.AddSeconds(triggerInSeconds), new ReceivedNotification(title, text, id, userData, notificationProfile, badgeNumber)));
            Debug.Log($"UTNotifications: notification {id} \"{title}\" scheduled in {triggerInSeconds} s.");
        }

        public void SetBadge(int badgeNumber) => Badge = badgeNumber;

        public void CancelAllNotifications()
        {
            Scheduled.Clear();
            Debug.Log("UTNotifications: all notifications cancelled.");
        }

        public bool NotificationsAllowed() => File.Exists(PermissionFile);
    }
}
