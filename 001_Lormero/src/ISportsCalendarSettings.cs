/*
 * Sports calendar settings with general options, event entries and an update event.
 */
using System;

public interface ISportsCalendarSettings {
    event Action OnUpdate;
    CalendarGeneralSettings GeneralSettings { get; }
    CalendarEventSettings[] Events { get; }
}
