/*
 * Source of one local notification: whether it may notify, its delivery time, and its info with
 * database entry.
 */
using System;

namespace Lormero.Notifications
{
    public interface ILocalNotifiable
    {
        bool CanNotify();
        TimeSpan GetNotificationTime(TimeSpan notificationTime, bool persistent);
        (LocalNotificationInfo info, LocalNotificationDatabaseEntry entry) GetNotification();
    }
}
