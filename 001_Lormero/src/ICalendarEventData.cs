/*
 * Data for one calendar event: ids, map and workstation, type, title and description, start time
 * and boost data.
 */
using System;

public interface ICalendarEventData
{
    string EventId { get; }
    MapId MapId { get; }
    WorkstationId WorkstationId { get; }
    CalendarEventType EventType { get; }
    string Title { get; }
    string Description { get; }
    DateTime StartTime { get; }
    CalendarEventBoostData BoostData { get; }
}
