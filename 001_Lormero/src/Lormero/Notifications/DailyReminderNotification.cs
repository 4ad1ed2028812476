/*
 * Schedules a return reminder a fixed number of days ahead once the final tutorial step is
 * complete; each instance holds its own day count, so one instance is registered per offset.
 */
using System;

namespace Lormero.Notifications
{
    public class DailyReminderNotification : ILocalNotifiable
    {
        private readonly int daysToNotify;

        public DailyReminderNotification(int daysToNotify)
        {
            this.daysToNotify = daysToNotify;
        }

        public bool CanNotify()
        {
            return GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.FinalExplanation);
        }

        public (LocalNotificationInfo, LocalNotificationDatabaseEntry) GetNotification()
        {
            if (!CanNotify())
            {
                return default;
            }

            LocalNotificationDatabaseEntry notification = LocalNotificationDatabase.Instance.GetRandomNotification(LocalNotificationType.DailyReturn);
            // The day count goes through TimeSpan.FromDays, so 3 gives a 72-hour delay before
            // GetSafeTimeSpan; the entry's own ScheduleTime is not used here.
            LocalNotificationInfo notificationInfo = new LocalNotificationInfo(GetNotificationTime(TimeSpan.FromDays(daysToNotify), notification.Persistent), LocalNotificationType.DailyReturn);

            return (notificationInfo, notification);
        }

        public TimeSpan GetNotificationTime(TimeSpan notificationTimeSeconds, bool persistent)
        {
            return NotificationUtils.GetSafeTimeSpan(notificationTimeSeconds, persistent);
        }
    }
}
