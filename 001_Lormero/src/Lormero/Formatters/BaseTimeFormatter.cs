/*
 * Turns durations into short localized strings. The main Format picks the largest non-zero unit
 * allowed by the unit filter and prints it with the next smaller unit, zero-padded. When that next
 * unit is filtered out, it falls back to FormatSingleUnit, which prints one floored total. Unit
 * suffixes come from the ITimeLocalizer given to the constructor and are baked into format
 * templates once, so later changes to the localizer are not picked up.
 */
using System;
using UnityEngine;

namespace Lormero.Formatters
{
    public class BaseTimeFormatter
    {
        /// <summary>
        /// Used to fold whole days into hours, and then hours into minutes, when a larger unit is
        /// not printed.
        /// </summary>
        private const int HOURS_TO_MINUTES = 60;
        private const int DAYS_TO_HOURS = 24;

        private string Days;
        private string Hours;
        private string Minutes;
        private string Seconds;

        /// <summary>
        /// All templates receive the same arguments (days, hours, minutes, seconds as {0} to {3}),
        /// and each template uses only the indices it needs.
        /// </summary>
        private string TimeFormatDays;
        private string TimeFormatHour;
        private string TimeFormatMinutes;

        private string TimeFormatDaysOnly;
        private string TimeFormatHourOnly;
        private string TimeFormatMinutesOnly;
        private string TimeFormatSecondsOnly;

        public BaseTimeFormatter(ITimeLocalizer localizer)
        {
            SetupLocalizations(localizer);
        }

        /// <summary>
        /// Takes the total number of seconds to format as two units: XXd XXh, XXh XXm or XXm XXs.
        /// Note: the larger units are omitted if they are zero.
        /// </summary>
        /// <param name="durationInSeconds">Total number of seconds remaining.</param>
        /// <param name="units">Apply a unit filter (e.g ignore seconds, use only minutes, etc)</param>
        public string Format(double durationInSeconds, TimeFormatterUnit units = TimeFormatterUnit.All)
        {
            // Durations beyond what TimeSpan can hold, including positive infinity, are logged and
            // shown as "Infinity" rather than being passed to TimeSpan.FromSeconds.
            if (durationInSeconds > TimeSpan.MaxValue.TotalSeconds)
            {
                Debug.LogException(new FormatException("Unable to format infinity timespan!"));
                return "Infinity";
            }

            return Format(TimeSpan.FromSeconds(durationInSeconds), units);
        }

        public string Format(TimeSpan duration, TimeFormatterUnit units = TimeFormatterUnit.All)
        {
            int days = duration.Days;
            int hours = duration.Hours;
            int minutes = duration.Minutes;
            int seconds = duration.Seconds;

            // With the full filter, 1 day 2 h 5 m 3 s prints "1" plus the days suffix and " 02"
            // plus the hours suffix. Without Hours, it prints the floored total days.
            if (days > 0 && units.Contains(TimeFormatterUnit.Days))
            {
                if (units.Contains(TimeFormatterUnit.Hours))
                {
                    return string.Format(TimeFormatDays, days, hours, minutes, seconds);
                }
                else
                {
                    return FormatSingleUnit(duration, TimeFormatterUnit.Days);
                }
            }
            
            // Days that were not printed are folded into hours, so with Days filtered out the same
            // 1 day 2 h 5 m prints 26 hours and 05 minutes.
            hours += (days * DAYS_TO_HOURS);
            if (hours > 0 && units.Contains(TimeFormatterUnit.Hours))
            {
                if (units.Contains(TimeFormatterUnit.Minutes))
                {
                    return string.Format(TimeFormatHour, days, hours, minutes, seconds);
                }
                else
                {
                    return FormatSingleUnit(duration, TimeFormatterUnit.Hours);
                }
            }

            // This point is reached for durations under an hour or when the larger units are
            // filtered out. Hours, which already include days, are folded into minutes, so 1 h 5 m
            // 3 s without Hours prints 65 minutes and 03 seconds.
            minutes += (hours * HOURS_TO_MINUTES);
            if (units.Contains(TimeFormatterUnit.Seconds))
            {
                return string.Format(TimeFormatMinutes, days, hours, minutes, seconds);
            }
            else
            {
                return FormatSingleUnit(duration, TimeFormatterUnit.Minutes);
            }
        }

        public string FormatSingleUnit(double duration, TimeFormatterUnit unit) =>
            FormatSingleUnit(TimeSpan.FromSeconds(duration), unit);

        /// <summary>
        /// Prints the floored total in the requested unit; for example, 90 minutes as Hours gives
        /// "1" plus the hours suffix. Any other unit value gives an empty string.
        /// </summary>
        public string FormatSingleUnit(TimeSpan durationSpan, TimeFormatterUnit unit)
        {
            switch (unit)
            {
                case TimeFormatterUnit.Seconds:
                    return $"{Math.Floor(durationSpan.TotalSeconds)}{Seconds}";
                case TimeFormatterUnit.Minutes:
                    return $"{Math.Floor(durationSpan.TotalMinutes)}{Minutes}";
                case TimeFormatterUnit.Hours:
                    return $"{Math.Floor(durationSpan.TotalHours)}{Hours}";
                case TimeFormatterUnit.Days:
                    return $"{Math.Floor(durationSpan.TotalDays)}{Days}";
                default:
                    return "";
            }
        }

        public string FormatSingleUnit(double duration) => FormatSingleUnit(TimeSpan.FromSeconds(duration));
        
        /// <summary>
        /// Unlike the overload above, this prints only the largest non-zero component, not a total.
        /// For example, 1 day 5 h gives "1" plus the days suffix, and a zero duration falls through
        /// to seconds.
        /// </summary>
        public string FormatSingleUnit(TimeSpan duration)
        {
            string tempFormat;
            if (duration.Days > 0)
            {
                tempFormat = TimeFormatDaysOnly;
            }
            else if (duration.Hours > 0)
            {
                tempFormat = TimeFormatHourOnly;
            }
            else if (duration.Minutes > 0)
            {
                tempFormat = TimeFormatMinutesOnly;
            }
            else
            {
                tempFormat = TimeFormatSecondsOnly;
            }

            return string.Format(tempFormat, duration.Days, duration.Hours, duration.Minutes, duration.Seconds);
        }

        private void SetupLocalizations(ITimeLocalizer localizer)
        {
            Days = localizer.Days;
            Hours = localizer.Hours;
            Minutes = localizer.Minutes;
            Seconds = localizer.Seconds;

            TimeFormatDays = "{0}" + Days + " {1:D2}" + Hours;
            TimeFormatHour = "{1}" + Hours + " {2:D2}" + Minutes;
            TimeFormatMinutes = "{2}" + Minutes + " {3:D2}" + Seconds;

            TimeFormatDaysOnly = "{0}" + Days;
            TimeFormatHourOnly = "{1}" + Hours;
            TimeFormatMinutesOnly = "{2}" + Minutes;
            TimeFormatSecondsOnly = "{3}" + Seconds;
        }
    }
}
