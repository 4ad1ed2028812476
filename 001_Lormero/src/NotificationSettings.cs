/// <summary>
/// Class used to define the notification settings and constants.
/// </summary>
public static partial class Settings
{
    /// <summary>
    /// 15 * 60 = 900 seconds for both values. The hours are on a 24-hour clock, and START_HOUR 8 is
    /// below END_HOUR 22, so the window lies within one day.
    /// </summary>
    public static class NotificationSettings
    {
        /// <summary>
        /// Minimum time the game needs to be closed for to show the notification (15 minutes).
        /// </summary>
        public const float MINIMUM_TIME_SECONDS = 15 * 60.0f;
        /// <summary>
        /// Interval between notifications (15 minutes).
        /// </summary>
        public const float INTERVAL_TIME_SECONDS = 15 * 60.0f;
        /// <summary>
        /// Hour to START sending notifications at.
        /// </summary>
        public const int START_HOUR = 8;
        /// <summary>
        /// Hour to STOP sending notifications at.
        /// </summary>
        public const int END_HOUR = 22;
    }
}
