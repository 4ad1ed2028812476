/*
 * Wraps the UTNotifications Manager singleton. Initialize must run first, because Send and
 * CancelAll silently do nothing until the manager reports itself as initialized, and a failed
 * initialization is only logged. Clicks on delivered notifications rebuild their NotificationData
 * from the user data dictionary and report its type to analytics.
 */
using System;
using System.Linq;
using UnityEngine;
using UTNotifications;

namespace Lormero.Notifications
{
    public class PlatformNotificationManager : IPlatformNotificationManager
    {
        private Manager manager;

        private bool IsInitialized => (manager != null && manager.Initialized);

        public void Initialize()
        {
            manager = Manager.Instance;
            manager.OnNotificationClicked += HandleNotificationOpened;
            bool success = manager.Initialize(false, 0, false);
            if (!success)
            {
                Debug.LogException(new Exception("Failed to initialize UTNotifications."));
            }
        }

        public void HandleNotificationOpened(ReceivedNotification notification)
        {
            var notificationData = NotificationData.FromDictionary(notification.userData);
            AnalyticsManager.Instance.OpenLocalNotification(notificationData.NotificationType);
        }

        public void Send(LocalNotificationType type, TimeSpan delay, string title, string message, int badgeCount)
        {
            if (!IsInitialized)
            {
                return;
            }

            try
            {
                // The delay is truncated to whole seconds and the type is passed as its integer
                // value. Exceptions are logged and not rethrown, so the caller carries on.
                manager.ScheduleNotification((int)delay.TotalSeconds, title, message, (int)type,
                    new NotificationData(true, type).ToDictionary(), null, badgeCount);
            }
            catch (Exception ex)
            {
                Debug.LogError($"Error while sending {type} notification.");
                Debug.LogException((ex));
            }
        }

        public void CancelAll()
        {
            if (!IsInitialized)
            {
                return;
            }

            // Clears the app badge as well as cancelling pending notifications.
            manager.SetBadge(0);
            manager.CancelAllNotifications();
        }

        public bool HasPermissions() => Manager.Instance.NotificationsAllowed();
    }
}
