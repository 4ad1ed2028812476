/// <summary>
/// Per-event calendar settings: ids, event type, and min and max ranges for boost multiplier and
/// duration.
/// </summary>
public interface ICalendarEventSettings
{
    string EventId { get; }
    MapId MapId { get; }
    WorkstationId WorkstationId { get; }
    CalendarEventType EventType { get; }
    float MinMultiplier { get; }
    float MaxMultiplier { get; }
    float MinDuration { get; }
    float MaxDuration { get; }
}
