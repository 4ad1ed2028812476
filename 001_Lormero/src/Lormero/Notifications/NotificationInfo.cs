/*
 * Read-only notification payload holding a title, a message and a fire time as a TimeSpan, all set
 * by the constructor.
 */
using System;

namespace Lormero.Notifications
{
    public class NotificationInfo
    {
        public TimeSpan FireDate { get; }
        public string Message { get; }
        public string Title { get; }

        public NotificationInfo(TimeSpan fireDate, string title, string message)
        {
            FireDate = fireDate;
            Message = message;
            Title = title;
        }
    }
}
