/*
 * Static entry point for formatting durations, in full or as a single unit, from seconds or a
 * TimeSpan. Each call goes through one shared BaseTimeFormatter, which is rebuilt on every
 * language change, and the result is wrapped in a no-break tag.
 */
using System;
using Lormero.Formatters.Localization;

namespace Lormero.Formatters
{
    public static class TimeFormatter
    {
        /// <summary>
        /// Runs before any static member is first used, so formatter is set before the first Format
        /// call; the language subscription is never removed.
        /// </summary>
        static TimeFormatter()
        {
            ApplicationSession.Settings.OnLanguageChange += UpdateLocalizations;
            UpdateLocalizations();
        }

        private static BaseTimeFormatter formatter;

        public static string Format(double durationInSeconds, TimeFormatterUnit units = TimeFormatterUnit.All)
        {
            return FormatNoBreak(formatter.Format(durationInSeconds, units));
        }

        public static string Format(TimeSpan duration, TimeFormatterUnit units = TimeFormatterUnit.All)
        {
            return FormatNoBreak(formatter.Format(duration, units));
        }

        public static string FormatSingleUnit(double duration, TimeFormatterUnit unit)
        {
            return FormatNoBreak(formatter.FormatSingleUnit(duration, unit));
        }

        public static string FormatSingleUnit(TimeSpan duration, TimeFormatterUnit unit)
        {
            return FormatNoBreak(formatter.FormatSingleUnit(duration, unit));
        }

        public static string FormatSingleUnit(double duration)
        {
            return FormatNoBreak(formatter.FormatSingleUnit(duration));
        }
        
        public static string FormatSingleUnit(TimeSpan duration)
        {
            return FormatNoBreak(formatter.FormatSingleUnit(duration));
        }

        /// <summary>
        /// The &lt;nobr&gt; rich-text tag keeps the formatted duration from being broken across
        /// lines.
        /// </summary>
        private static string FormatNoBreak(string text)
        {
            return $"<nobr>{text}</nobr>";
        }

        #region Private methods

        /// <summary>
        /// Replaces the formatter with one built on a new DefaultTimeLocalizer; every later call
        /// uses it.
        /// </summary>
        private static void UpdateLocalizations()
        {
            formatter = new BaseTimeFormatter(new DefaultTimeLocalizer());
        }

        #endregion
    }
}
