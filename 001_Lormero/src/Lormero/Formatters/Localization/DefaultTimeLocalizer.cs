/*
 * Reads each unit suffix from I2's ScriptLocalization terms on every access, so the text follows
 * the active language.
 */
using I2.Loc;

namespace Lormero.Formatters.Localization
{
    /// <summary>
    /// Time unit suffixes in the active language.
    /// </summary>
    public class DefaultTimeLocalizer : ITimeLocalizer
    {
        public string Days => ScriptLocalization.Generic.time_format_day;
        public string Hours => ScriptLocalization.Generic.time_format_hour;
        public string Minutes => ScriptLocalization.Generic.time_format_minute;
        public string Seconds => ScriptLocalization.Generic.time_format_second;
    }
}
