/*
 * Limits notification delays to at most 365 days. Persistent delays are also clamped at zero, so
 * negative values become zero, while non-persistent delays keep negative values and are only
 * capped.
 */
using System;

namespace Lormero.Notifications
{
    public static class NotificationUtils
    {
        private static readonly TimeSpan yearLater = TimeSpan.FromDays(365);
        
        public static TimeSpan GetSafeMaxTimeSpan(double seconds) =>
            TimeSpan.FromSeconds(Math.Min(seconds, yearLater.TotalSeconds));

        public static TimeSpan GetSafeTimeSpan(double seconds) => 
            TimeSpan.FromSeconds(Mathp.Clamp(seconds, 0, yearLater.TotalSeconds));

        public static TimeSpan GetSafeTimeSpan(TimeSpan span, bool isPersistent) =>
            GetSafeTimeSpan(span.TotalSeconds, isPersistent);

        public static TimeSpan GetSafeTimeSpan(double seconds, bool isPersistent)
        {
            if (isPersistent)
            {
                return GetSafeTimeSpan(seconds);
            }
            else
            {
                return GetSafeMaxTimeSpan(seconds);
            }
        }

        public static TimeSpan GetSafeTimeSpan(TimeSpan timeSpan) =>
            GetSafeTimeSpan(timeSpan.TotalSeconds);
    }
}
