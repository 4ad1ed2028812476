using Lormero.RemoteConfig;

public class RemoteCalendarEventSettings : RemoteConfigSettings<CalendarSettings>, ISportsCalendarSettings
{
    public static RemoteCalendarEventSettings Instance { get; } = new RemoteCalendarEventSettings();

    /// <summary>
    /// The private constructor makes Instance the only object; it passes
    /// RemoteSettings.CalendarSettings to the base.
    /// </summary>
    private RemoteCalendarEventSettings() : base(RemoteSettings.CalendarSettings)
    {
    }

    public CalendarGeneralSettings GeneralSettings => Value.GeneralSettings;
    public CalendarEventSettings[] Events => Value.Events;
}
