/*
 * Pairs a notification's delay with its type, the value each notifiable hands to the manager.
 */
using System;

namespace Lormero.Notifications
{
    public struct LocalNotificationInfo
    {
        public readonly TimeSpan TimeToNotify;
        public readonly LocalNotificationType Type;

        public LocalNotificationInfo(TimeSpan timeToNotify, LocalNotificationType type)
        {
            TimeToNotify = timeToNotify;
            Type = type;
        }

        public override string ToString()
        {
            return $"TimeToNotify: {TimeToNotify}, Type: {Type}";
        }

        /// <summary>
        /// Has TimeSpan.MinValue and the Invalid type, and the manager's Schedule rejects either
        /// one.
        /// </summary>
        public static LocalNotificationInfo Invalid = new LocalNotificationInfo(TimeSpan.MinValue, LocalNotificationType.Invalid);
    }
}
