// Part of the UTNotifications stand-in: a notification kept by Manager until its time (for inspection).
using System;

namespace UTNotifications
{
    public class ScheduledNotification
    {
        public readonly DateTime FireTimeUtc;
        public readonly ReceivedNotification Notification;

        public ScheduledNotification(DateTime fireTimeUtc, ReceivedNotification notification)
        {
            FireTimeUtc = fireTimeUtc;
            Notification = notification;
        }
    }
}
