/*
 * Live calendar event with boost and acceptance timing. Times are exposed both as instants
 * (StartTime, AcceptEndTime and the nullable TriggerTime) and as spans, plus flags for
 * availability, expiry, triggering and active boost. TriggerTime is nullable, so callers must
 * handle it being unset. Trigger is the only method, and the triggered and available events pass
 * the concrete CalendarEventModel rather than the interface.
 */
using System;

public interface ICalendarEventModel
{
    event Action<CalendarEventModel> OnTriggered;
    event Action<CalendarEventModel> OnEventAvailable;
    event Action OnAvailableEventExpired;
    bool IsTutorialEvent { get; }
    string EventId { get; }
    string Title { get; }
    string Description { get; }
    MapId MapId { get; }
    WorkstationId WorkstationId { get; }
    CalendarEventType Type { get; }
    DateTime StartTime { get; }
    float BoostMultiplier { get; }
    float BoostDuration { get; }
    DateTime? TriggerTime { get; }
    TimeSpan BoostRemainingDuration { get; }
    DateTime AcceptEndTime { get; }
    TimeSpan RemainingTimeToAccept { get; }
    bool TimeToAcceptExpired { get; }
    bool Available { get; }
    bool BoostTriggered { get; }
    CalendarEventState State { get; }
    bool BoostActive { get; }
    TimeSpan RemainingTimeToAvailable { get; }
    TimeSpan TimeSinceStart { get; }
    void Trigger();
}
