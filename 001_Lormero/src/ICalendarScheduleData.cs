/*
 * Calendar schedule data: a settable start time and the data of its events.
 */
using System;

public interface ICalendarScheduleData
{
    DateTime StartTime { get; set; }
    ICalendarEventData[] EventsData { get; }
}
