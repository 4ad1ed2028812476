/*
 * Platform layer that sends a typed notification after a delay with title, message and badge
 * count, cancels all, and reports opened notifications and permissions.
 */
using System;
using UTNotifications;

namespace Lormero.Notifications
{
    public interface IPlatformNotificationManager
    {
        void Initialize();
        void HandleNotificationOpened(ReceivedNotification notification);
        void Send(LocalNotificationType type, System.TimeSpan delay, string title, string message, int badgeCount);
        void CancelAll();
        bool HasPermissions();
    }
}
