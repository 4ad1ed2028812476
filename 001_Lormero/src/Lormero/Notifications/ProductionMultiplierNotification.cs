/*
 * Builds the production-multiplier notification once the tutorial's final explanation step is
 * complete. It picks a random database entry and fires when the "PRODUCTION_MULTIPLIER" income
 * boost runs out. The delay is the boost's remaining time, limited by NotificationUtils according
 * to the entry's Persistent flag. A default tuple with both items null is returned when the
 * tutorial is incomplete or no such boost is found.
 */
using System;

namespace Lormero.Notifications
{
    public class ProductionMultiplierNotification : ILocalNotifiable
    {
        public bool CanNotify()
        {
            return GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.FinalExplanation);
        }

        public (LocalNotificationInfo, LocalNotificationDatabaseEntry) GetNotification()
        {
            if (!CanNotify())
            {
                return default(ValueTuple<LocalNotificationInfo, LocalNotificationDatabaseEntry>);
            }
            
            LocalNotificationDatabaseEntry notificationEntry =  LocalNotificationDatabase.Instance.GetRandomNotification(LocalNotificationType.ProductionMultiplier);
            TimedBoostActivation incomeBoost = GameSession.Current.TimedBoostManager.IncomeBoost.GetBoost("PRODUCTION_MULTIPLIER");
            if (incomeBoost == null)
            {
                return default(ValueTuple<LocalNotificationInfo, LocalNotificationDatabaseEntry>);
            }
            
            TimeSpan timeToNotify = GetNotificationTime(incomeBoost.TimeLeft, notificationEntry.Persistent);
            return (new LocalNotificationInfo(timeToNotify, LocalNotificationType.ProductionMultiplier), notificationEntry);
        }

        public TimeSpan GetNotificationTime(TimeSpan notificationTime, bool persistent)
        {
            return NotificationUtils.GetSafeTimeSpan(notificationTime, persistent);
        }
    }
}
