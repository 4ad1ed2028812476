/*
 * Schedules a daily reward notification for when the current daily reward offer's wait runs out,
 * but only after the final tutorial step is complete.
 */
using System;

namespace Lormero.Notifications
{
    public class DailyRewardNotification : ILocalNotifiable
    {
        public bool CanNotify()
        {
            return GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.FinalExplanation);
        }

        public (LocalNotificationInfo, LocalNotificationDatabaseEntry) GetNotification()
        {
            if (!CanNotify())
            {
                // A default tuple has a null entry, which the manager skips.
                return default;
            }

            LocalNotificationDatabaseEntry notification = LocalNotificationDatabase.Instance.GetRandomNotification(LocalNotificationType.DailyReward);
            // The delay is the offer's TimeLeft, so it follows the remaining wait rather than a
            // fixed interval, and the entry's ScheduleTime is ignored.
            LocalNotificationInfo notificationInfo = new LocalNotificationInfo(GetNotificationTime(GameSession.Current.IAPManager.OfferManager.DailyReward.TimeLeft, notification.Persistent), LocalNotificationType.DailyReward);

            return (notificationInfo, notification);
            
        }

        public TimeSpan GetNotificationTime(TimeSpan notificationTimeSeconds, bool persistent)
        {
            return NotificationUtils.GetSafeTimeSpan(notificationTimeSeconds, persistent);
        }
    }
}
