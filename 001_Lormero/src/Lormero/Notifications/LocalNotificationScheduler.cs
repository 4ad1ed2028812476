using System;
using System.Collections.Generic;
using System.Linq;

namespace Lormero.Notifications
{
    /// <summary>
    /// Turns a requested delay into one that lands inside the permitted hours, respects a minimum
    /// delay and keeps a gap from notifications already scheduled.
    /// </summary>
    public class LocalNotificationScheduler
    {
        private readonly int startHour;
        private readonly int endHour;
        private readonly TimeSpan minimumDelay;
        private readonly TimeSpan interval;

        public LocalNotificationScheduler(int startHour, int endHour, TimeSpan minimumDelay, TimeSpan interval)
        {
            this.startHour = startHour;
            this.endHour = endHour;
            this.minimumDelay = minimumDelay;
            this.interval = interval;
        }

        /// <summary>
        /// Returns the next available delay to schedule a notification
        /// based on the startHour and endHour range.
        /// </summary>
        public TimeSpan GetNextAvailableTime(TimeSpan timeToNotify, DateTime now, IEnumerable<TimeSpan> scheduledNotifications)
        {
            DateTime targetDate = now + timeToNotify;

            DateTime nextValidDate;
            // When the target already falls inside the permitted hours, the candidate is that
            // day's start hour, which is never later than the target, so the target itself is
            // kept.
            if (IsInPermittedInterval(targetDate))
            {
                nextValidDate = new DateTime(targetDate.Year, targetDate.Month, targetDate.Day,
                    startHour, 0, 0);
            }
            else if (targetDate.Date > now.Date || targetDate.Hour >= endHour)
            {
                DateTime today = new DateTime(targetDate.Year, targetDate.Month, targetDate.Day, startHour, 0, 0);
                // Moves to the start hour on the target's day, or on the following day when the
                // target is at or past the end hour.
                nextValidDate = targetDate.Hour >= endHour ? today.AddDays(1) : today;
            }
            else
            {
                nextValidDate = new DateTime(now.Year, now.Month, now.Day, startHour, 0, 0);
            }

            TimeSpan nextTimeToNotify = GetNextNotificationInterval(timeToNotify, now, nextValidDate, scheduledNotifications);
            // The minimum delay or the gap may push the delay out of the permitted hours; it then
            // moves on to the next permitted start, where both are applied again.
            return IsInPermittedInterval(now + nextTimeToNotify) ? nextTimeToNotify : GetNextAvailableTime(nextTimeToNotify, now, scheduledNotifications);
        }

        private bool IsInPermittedInterval(DateTime date) => 
            (date.Hour >= startHour && date.Hour < endHour);

        private TimeSpan GetNextNotificationInterval(TimeSpan timeToNotify, DateTime now, DateTime nextValidDate, IEnumerable<TimeSpan> scheduledNotifications)
        {
            TimeSpan finalTimeToNotify = timeToNotify;
            TimeSpan nextValidDateDiff = nextValidDate - now;
            if (nextValidDateDiff > TimeSpan.Zero)
            {
                // Only pushes the delay later, up to the next valid moment, and never shortens it.
                finalTimeToNotify += Mathp.Max(TimeSpan.Zero, nextValidDateDiff - finalTimeToNotify);
            }

            if (finalTimeToNotify < minimumDelay)
            {
                finalTimeToNotify += (minimumDelay - finalTimeToNotify);
            }

            TimeSpan accumulatedInterval = interval;
            // Scheduled delays are taken in the given order and the window widens by one interval
            // per match, so a run of close notifications pushes this one past the whole run.
            TimeSpan maxInterval = scheduledNotifications.Where(x =>
            {
                TimeSpan diffScheduled = x - finalTimeToNotify;
                var inInterval = diffScheduled >= TimeSpan.Zero && diffScheduled <= accumulatedInterval;
                if (inInterval)
                {
                    accumulatedInterval += interval;
                }

                return inInterval;
            }).ToList().MaxOrDefault();

            if (maxInterval != default)
            {
                // Places this notification one interval after the latest matching delay; with
                // interval 10 min and a match at 25 min, the result becomes 35 min.
                finalTimeToNotify += interval - (finalTimeToNotify - maxInterval);
            }

            return finalTimeToNotify;
        }
    }
}
