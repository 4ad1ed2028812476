/*
 * Works out when one map's idle reward reaches its offline cap and schedules a notification for
 * that moment. CanNotify requires the final tutorial step and an AllGameData entry for the map,
 * which is what makes the indexer in GetNotification safe to use. The delay is the configured cap
 * in seconds, minus the time since the player was last active, plus any active offline-time
 * increase from an offer.
 */
using System;

namespace Lormero.Notifications
{
    public class IdleRewardCapNotification : ILocalNotifiable
    {
        private readonly MapId mapId;

        public IdleRewardCapNotification(MapId mapId)
        {
            this.mapId = mapId;
        }

        public bool CanNotify()
        {
            if (!GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.FinalExplanation))
            {
                return false;
            }

            if (!GameSession.Current.AllGameData.TryGetValue(mapId, out _))
            {
                return false;
            }

            return true;
        }

        public (LocalNotificationInfo, LocalNotificationDatabaseEntry) GetNotification()
        {
            if (!CanNotify())
            {
                return default;
            }

            LocalNotificationDatabaseEntry notification = LocalNotificationDatabase.Instance.GetRandomNotification(LocalNotificationType.IdleRewardCap);
            IdleRewardData idleReward = GameSession.Current.AllGameData[mapId].IdleReward;
            IIdleRewardSettings idleRewardSettings = RemoteIdleRewardSettings.Instance;
            float activeMaxOfflineTimeIncrease = GameSession.Current.IAPManager.OfferManager.IncreasedOfflineTime.ActiveMaxOfflineTimeIncrease;

            // MaxOfflineTime in seconds minus elapsed time since LastActiveTime. Example: active 2
            // hours ago with MaxOfflineTime 14400 gives 2 hours before the increase is added.
            TimeSpan notificationTime = TimeSpan.FromSeconds(idleRewardSettings.MaxOfflineTime) - (DateTime.UtcNow - idleReward.LastActiveTime);
            // The increase is in seconds; with 2 hours left and an increase of 3600 the delay
            // becomes 3 hours.
            notificationTime += TimeSpan.FromSeconds(activeMaxOfflineTimeIncrease);
            // A player away longer than the cap gets a negative time here; if it is still negative
            // after GetSafeTimeSpan, the manager's Schedule drops it.
            LocalNotificationInfo notificationInfo = new LocalNotificationInfo(GetNotificationTime(notificationTime, notification.Persistent), LocalNotificationType.IdleRewardCap);

            return (notificationInfo, notification);
        }

        public TimeSpan GetNotificationTime(TimeSpan notificationTime, bool persistent)
        {
            return NotificationUtils.GetSafeTimeSpan(notificationTime, persistent);
        }
    }
}
