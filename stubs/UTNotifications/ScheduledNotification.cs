// Stands in for the UTNotifications plugin's record of a scheduled notification, kept by Manager until its time.
using System;

namespace UTNotifications
{
    public class ScheduledNotification
    {
        public readonly DateTime FireTimeUtc;
        public readonly ReceivedNotification Notification;

        internal ScheduledNotification(DateTime fireTimeUtc, ReceivedNotification notification)
        {
            FireTimeUtc = fireTimeUtc;
            Notification = notification;
        }
    }
}
