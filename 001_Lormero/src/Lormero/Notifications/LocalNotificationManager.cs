/*
 * Gathers notification candidates from fixed notifiables plus ones added per map and per
 * competition, places each at a time the scheduler allows, and sends the sorted result to the
 * platform notification manager. Initialize must run before ScheduleAll, because it creates the
 * pending list and ScheduleAll returns early while that list is null. ScheduleAll cancels
 * everything, asks each notifiable for its notification, schedules each inside an error guard,
 * then sends them with ids counting from 1. A change to the notification setting cancels
 * everything when the setting is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Lormero.Notifications
{
    public class LocalNotificationManager : ILocalNotificationManager
    {
#region Fields

        /// <summary>
        /// Ordering compares TimeToNotify alone, so sorting puts the soonest notification first;
        /// equal times compare equal, and List.Sort leaves their order unspecified.
        /// </summary>
        private readonly struct Notification : IComparable<Notification>
        {
#region Fields

            public readonly LocalNotificationType NotificationType;
            public readonly TimeSpan TimeToNotify;
            public readonly string Title;
            public readonly string Message;

#endregion

#region Constructors

            public Notification(LocalNotificationType notificationType, TimeSpan timeToNotify, string title, string body)
            {
                NotificationType = notificationType;
                TimeToNotify = timeToNotify;
                Title = title;
                Message = body;
            }

#endregion

            public override string ToString()
            {
                return $"Type: {NotificationType} TimeToNotify: {TimeToNotify} Title: {Title} Body: {Message}";
            }

            public int CompareTo(Notification other)
            {
                return TimeToNotify.CompareTo(other.TimeToNotify);
            }

        }

        private readonly IPlatformNotificationManager notificationManager = new PlatformNotificationManager();
        /// <summary>
        /// Built from the NotificationSettings start and end hours and the minimum and interval
        /// durations in seconds; the same instance serves every Schedule call.
        /// </summary>
        private readonly LocalNotificationScheduler scheduler = new LocalNotificationScheduler(Settings.NotificationSettings.START_HOUR, Settings.NotificationSettings.END_HOUR, TimeSpan.FromSeconds(Settings.NotificationSettings.MINIMUM_TIME_SECONDS), TimeSpan.FromSeconds(Settings.NotificationSettings.INTERVAL_TIME_SECONDS));
        /// <summary>
        /// Null until Initialize; Schedule and ScheduleAll treat null as not ready, and CancelAll
        /// uses ?. for the same reason.
        /// </summary>
        private List<Notification> notificationsToSchedule;

        /// <summary>
        /// Twenty is only the initial capacity. The two Workstation1 to Workstation2 entries differ
        /// only in notification type, so each can be scheduled separately.
        /// </summary>
        private readonly List<ILocalNotifiable> localNotifiables = new List<ILocalNotifiable>(20)
        {
            new DailyReminderNotification(1),
            new DailyReminderNotification(3),
            new DailyReminderNotification(5),
            new IdleRewardCapNotification(MapId.Map0),
            new ProductionMultiplierNotification(),
            new BetweenAttractionsNotification(WorkstationId.Workstation1, WorkstationId.Workstation2, LocalNotificationType.BetweenTennisAndAthletics),
            new BetweenAttractionsNotification(WorkstationId.Workstation1, WorkstationId.Workstation2, LocalNotificationType.BetweenTennisAndAthleticsExtra),
            new BetweenAttractionsNotification(WorkstationId.Workstation2, WorkstationId.Workstation3, LocalNotificationType.BetweenAthleticsAndPool),
            new DailyRewardNotification()
        };

#endregion

#region Properties

        public bool HasPermissions => notificationManager.HasPermissions();

        private bool IsActive => ApplicationSession.Settings.IsNotificationActive;

#endregion

#region Methods

        /// <summary>
        /// Each call appends three schedule notifiables and one idle cap notifiable per map in
        /// AllGameData other than Map0, which is already in the list, so calling Initialize again
        /// adds the same entries a second time.
        /// </summary>
        private void SetupDynamicNotifications()
        {
            for (int competitionIndex = 1; competitionIndex <= 3; competitionIndex++)
            {
                localNotifiables.Add(new SportsCalendarScheduleReadyNotification(competitionIndex));
            }

            foreach (KeyValuePair<MapId, GameContextData> gameData in GameSession.Current.AllGameData)
            {
                if (gameData.Key == MapId.Map0)
                {
                    continue;
                }

                localNotifiables.Add(new IdleRewardCapNotification(gameData.Key));
            }
        }

        public void Initialize()
        {
            SetupDynamicNotifications();

            // Sized after the dynamic entries are added, because each notifiable yields at most
            // one pending notification per ScheduleAll.
            notificationsToSchedule = new List<Notification>(localNotifiables.Count);

            InitializeLocalNotifications();
            InitializePushNotifications();
            // The handler is subscribed again on every Initialize call.
            ApplicationSession.Settings.OnNotificationChange += SetNotificationActive;
        }

        public void AskForPermission()
        {
            // Initializes the platform manager without a permission check, unlike
            // InitializeLocalNotifications, which does so only when permission already exists.
            notificationManager.Initialize();
        }

        private void InitializePushNotifications()
        {
            if (!HasPermissions)
            {
                return;
            }

            notificationManager.HasPermissions();
        }

        private void InitializeLocalNotifications()
        {
            if (!HasPermissions)
            {
                return;
            }

            notificationManager.Initialize();
        }

        /// <summary>
        /// The argument is not read; the method rereads IsActive from settings and cancels
        /// everything when it is off.
        /// </summary>
        public void SetNotificationActive(bool active)
        {
            if (!IsActive)
            {
                CancelAll();
            }
        }

        public void CancelAll()
        {
            notificationsToSchedule?.Clear();
            notificationManager.CancelAll();
        }

        public void ScheduleAll()
        {
            if (!IsActive)
            {
                return;
            }

            if (notificationsToSchedule == null)
            {
                return;
            }

            if (GameSession.Current == null)
            {
                return;
            }

            // Clears the pending list and the platform's notifications, so the list is rebuilt
            // from nothing and nothing sent earlier is duplicated.
            CancelAll();

            // Select is lazy, so each GetNotification runs during this loop, outside the try
            // block; only Schedule runs inside it.
            foreach ((LocalNotificationInfo notificationInfo, LocalNotificationDatabaseEntry notification) in localNotifiables.Select(localNotifiable => localNotifiable.GetNotification()))
            {
                SafeScheduleNotification(notificationInfo, notification);
            }

            for (int index = 0; index < notificationsToSchedule.Count; index++)
            {
                Notification notification = notificationsToSchedule[index];
                // Ids are index + 1 over the sorted list, so they run from 1 to n in time order
                // and can map to different notifications on each call.
                notificationManager.Send(notification.NotificationType, notification.TimeToNotify, notification.Title, notification.Message, index + 1);
            }
        }

        /// <summary>
        /// Unpacks a GetNotification tuple and forwards it to the two-argument overload.
        /// </summary>
        private void SafeScheduleNotification((LocalNotificationInfo, LocalNotificationDatabaseEntry) notification)
        {
            SafeScheduleNotification(notification.Item1, notification.Item2);
        }

        private void SafeScheduleNotification(LocalNotificationInfo notificationInfo, LocalNotificationDatabaseEntry notification)
        {
            try
            {
                Schedule(notificationInfo, notification);
            }
            catch (Exception exception)
            {
                // Logs the type and the exception, then ScheduleAll goes on with the next
                // notifiable.
                Debug.LogError($"Error while scheduling {notificationInfo.Type} notification.");
                Debug.LogException(exception);
            }
        }

        /// <summary>
        /// Do not schedule notification if:
        /// - notificationScheduled is not initialized
        /// - value is null
        /// - type is invalid
        /// - time to notify is negative
        /// </summary>
        /// <param name="notificationInfo">Notification type</param>
        /// <param name="notification">Notification info</param>
        private void Schedule(LocalNotificationInfo notificationInfo, LocalNotificationDatabaseEntry notification)
        {
            if (notificationsToSchedule == null)
            {
                return;
            }

            if (notification == null)
            {
                return;
            }

            if (notificationInfo.Type == LocalNotificationType.Invalid)
            {
                return;
            }
    
            TimeSpan timeToNotify = notificationInfo.TimeToNotify;

            // Only strictly negative delays are dropped; zero passes, and Invalid's MinValue stops
            // here as well.
            if (timeToNotify < TimeSpan.Zero)
            {
                return;
            }

            // The scheduler sees the times already accepted, so each new time is placed relative
            // to earlier ones; this uses local DateTime.Now, while IdleRewardCap measures elapsed
            // time with UtcNow.
            timeToNotify = scheduler.GetNextAvailableTime(timeToNotify, DateTime.Now, notificationsToSchedule.Select(x => x.TimeToNotify));
            notificationsToSchedule.Add(new Notification(notificationInfo.Type, timeToNotify, notification.LocalizedTitle, notification.LocalizedBody));

            // Sorting after each add keeps the list in time order for the next call and for the
            // ids given in ScheduleAll.
            notificationsToSchedule.Sort();
        }
#endregion
    }
}
