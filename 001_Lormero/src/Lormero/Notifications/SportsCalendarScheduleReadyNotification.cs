/*
 * Builds the calendar-schedule-ready notification when the tutorial is finished and the remote
 * CalendarAB flag is on. The count given to the constructor chooses the delay: 1 uses the time
 * until the active schedule's next start, while 2 and 3 use delays in seconds from the remote
 * calendar settings. The chosen delay is then limited by NotificationUtils using the entry's
 * Persistent flag.
 */
using System;
using Lormero.RemoteConfig;

namespace Lormero.Notifications
{
    public class SportsCalendarScheduleReadyNotification : ILocalNotifiable
    {
        private readonly int notifyAfterScheduleCount;

        public SportsCalendarScheduleReadyNotification(int notifyAfterScheduleCount) => 
            this.notifyAfterScheduleCount = notifyAfterScheduleCount;

        public bool CanNotify()
        {
            return GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.FinalExplanation) &&
                RemoteSettings.CalendarAB.Value;
        }

        public (LocalNotificationInfo, LocalNotificationDatabaseEntry) GetNotification()
        {
            if (!CanNotify())
            {
                return default(ValueTuple<LocalNotificationInfo, LocalNotificationDatabaseEntry>);
            }

            var notificationEntry =  LocalNotificationDatabase.Instance.GetRandomNotification(LocalNotificationType.SportsCalendarScheduleReady);
            var calendarGeneralSettings = RemoteSettings.CalendarSettings.Value.GeneralSettings;

            TimeSpan timeToNotify = default;
            // Counts other than 1 to 3 throw NotSupportedException, but only after CanNotify
            // passes and an entry has been fetched.
            if (notifyAfterScheduleCount == 0)
            {
                throw new NotSupportedException();
            }
            else if (notifyAfterScheduleCount == 1)
            {
                var activeSchedule = GameContext.Current.CalendarManager.Model.ActiveSchedule;
                if (activeSchedule == null)
                {
                    return default(ValueTuple<LocalNotificationInfo, LocalNotificationDatabaseEntry>);
                }

                // NextScheduleStartTime is measured from UTC now. A start that has already passed
                // gives a negative delay, which only persistent entries clamp to zero.
                timeToNotify = activeSchedule.NextScheduleStartTime - DateTime.UtcNow;
            }
            else if (notifyAfterScheduleCount == 2)
            {
                timeToNotify = TimeSpan.FromSeconds(calendarGeneralSettings.SecondLocalNotificationTime);
            }
            else if (notifyAfterScheduleCount == 3)
            {
                timeToNotify = TimeSpan.FromSeconds(calendarGeneralSettings.ThirdLocalNotificationTime);
            }
            else
            {
                throw new NotSupportedException();
            }

            return (new LocalNotificationInfo(GetNotificationTime(timeToNotify, notificationEntry.Persistent), LocalNotificationType.SportsCalendarScheduleReady), notificationEntry);
        }

        public TimeSpan GetNotificationTime(TimeSpan notificationTimeSeconds, bool persistent)
        {
            return NotificationUtils.GetSafeTimeSpan(notificationTimeSeconds, persistent);
        }
    }
}
