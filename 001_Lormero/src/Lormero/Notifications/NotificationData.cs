/*
 * Round-trips a notification's origin and type through a string dictionary. ToDictionary writes
 * both values as their ToString text, and FromDictionary parses them back, falling back to a
 * remote, Invalid notification for anything absent or unreadable.
 */
using System;
using System.Collections.Generic;

namespace Lormero.Notifications
{
    /// <summary>
    /// Payload carried in a notification's user data, so an opened notification can tell what it
    /// was.
    /// </summary>
    public class NotificationData
    {
        private const string IS_LOCAL_KEY = "is_local";
        private const string TYPE_KEY = "type";

        public bool IsLocal { get; }
        public LocalNotificationType NotificationType { get; }

        public NotificationData(bool isLocal, LocalNotificationType notificationType)
        {
            IsLocal = isLocal;
            NotificationType = notificationType;
        }

        public IDictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { IS_LOCAL_KEY, IsLocal.ToString() },
                { TYPE_KEY, NotificationType.ToString() }
            };
        }

        /// <summary>
        /// Missing or unreadable values give a remote notification of type Invalid.
        /// </summary>
        public static NotificationData FromDictionary(IDictionary<string, string> data)
        {
            bool isLocal = false;
            LocalNotificationType type = LocalNotificationType.Invalid;
            if (data != null)
            {
                if (data.TryGetValue(IS_LOCAL_KEY, out string isLocalValue))
                {
                    // A failed parse leaves isLocal false, since bool.TryParse sets its out value
                    // to false.
                    bool.TryParse(isLocalValue, out isLocal);
                }

                // Enum.TryParse sets its out value to the enum's default on failure, so Invalid is
                // set again. A numeric string such as "3" also parses, even when no member has
                // that value. An absent key keeps the Invalid default.
                if (data.TryGetValue(TYPE_KEY, out string typeValue) && !Enum.TryParse(typeValue, out type))
                {
                    type = LocalNotificationType.Invalid;
                }
            }

            return new NotificationData(isLocal, type);
        }
    }
}
