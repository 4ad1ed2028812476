/*
 * Creates random or tutorial calendar event data for a given start time.
 */
using System;

public interface ICalendarEventDataFactory
{
    CalendarEventData CreateRandom(DateTime eventStartTime);
    CalendarEventData CreateTutorialEvent(DateTime eventStartTime);
}
