/*
 * Top-level calendar settings: the general settings plus the per-event settings, read from JSON
 * through private opt-in fields and compared by value.
 */
using System;
using System.Linq;
using CryptoUtils;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class CalendarSettings : IEquatable<CalendarSettings>, ISportsCalendarSettings
{
    #region Event Handling

    public event Action OnUpdate
    {
        // Handlers are discarded, so subscribing has no effect and the event never fires.
        add { }
        remove { }
    }

    #endregion

    public bool Equals(CalendarSettings other)
    {
        // Events must match element by element in the same order; a reordered but otherwise equal
        // list counts as different.
        return other != null
               && generalSettings.Equals(other.generalSettings)
               && events.SequenceEqual(other.events);
    }

    #region ISportsCalendarSettings

    public CalendarGeneralSettings GeneralSettings => generalSettings;
    public CalendarEventSettings[] Events => events;

    #endregion

    #region Fields

    [JsonProperty]
    private CalendarGeneralSettings generalSettings;

    [JsonProperty]
    private CalendarEventSettings[] events;

    #endregion

    #region Constructor

    public CalendarSettings(CalendarGeneralSettings generalSettings, CalendarEventSettings[] events)
    {
        this.generalSettings = generalSettings;
        this.events = events;
    }

    #endregion
}
