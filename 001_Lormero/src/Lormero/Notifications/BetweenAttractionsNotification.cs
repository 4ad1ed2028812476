/*
 * Decides whether to nudge the player from one built workstation toward the next unbuilt one, and
 * builds that notification from a random database entry of the configured type. CanNotify requires
 * Map0 to be the current map, the final tutorial step to be complete and the right build states.
 * GetNotification runs that check first, and the delay comes from the entry's ScheduleTime in
 * seconds, passed through NotificationUtils.GetSafeTimeSpan.
 */
using System;
using System.Linq;

namespace Lormero.Notifications
{
    public class BetweenAttractionsNotification : ILocalNotifiable
    {
        private readonly WorkstationId lastBuilt;
        private readonly WorkstationId next;
        private readonly LocalNotificationType notificationType;

        public BetweenAttractionsNotification(WorkstationId lastBuilt, WorkstationId next, LocalNotificationType notificationType)
        {
            this.lastBuilt = lastBuilt;
            this.next = next;
            this.notificationType = notificationType;
        }

        public bool CanNotify()
        {
            if (GameContext.Current.Id != MapId.Map0)
            {
                return false;
            }

            bool tutorialComplete = GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.FinalExplanation);
            // If no unlockable entity has the lastBuilt id, the null-conditional gives null and
            // the ?? turns it into false.
            bool isLastBuilt = GameContext.Current.MapManager.ManagementCenter.UnlockableEntities.FirstOrDefault(x => x.Id == lastBuilt)?.IsEntityBuilt ?? false;
            // Comparing the nullable result with == false makes this true only when the next
            // entity exists and is not yet built; a missing entity gives null, which is not equal
            // to false.
            bool isNextBuilt = GameContext.Current.MapManager.ManagementCenter.UnlockableEntities.FirstOrDefault(x => x.Id == next)?.IsEntityBuilt == false;

            return tutorialComplete && isLastBuilt && isNextBuilt;
        }

        public (LocalNotificationInfo, LocalNotificationDatabaseEntry) GetNotification()
        {
            if (!CanNotify())
            {
                // The default tuple carries a null entry, so the manager's Schedule drops it.
                return default;
            }

            LocalNotificationDatabaseEntry notification = LocalNotificationDatabase.Instance.GetRandomNotification(notificationType);
            LocalNotificationInfo notificationInfo = new LocalNotificationInfo(GetNotificationTime(TimeSpan.FromSeconds(notification.ScheduleTime), notification.Persistent), notificationType);

            return (notificationInfo, notification);
        }

        public TimeSpan GetNotificationTime(TimeSpan notificationTimeSeconds, bool persistent)
        {
            return NotificationUtils.GetSafeTimeSpan(notificationTimeSeconds, persistent);
        }

    }
}
