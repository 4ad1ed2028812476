/*
 * Stores one generated schedule, its start time and its events; JSON builds it through the
 * constructor.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class CalendarScheduleData : ICalendarScheduleData
{
    #region Exposed Fields

    [JsonProperty]
    public DateTime StartTime { get; set; }

    [JsonProperty]
    public CalendarEventData[] EventsData { get; }

    #endregion

    #region ICalendarScheduleData

    /// <summary>
    /// Array covariance returns the same array typed as ICalendarEventData[], so storing another
    /// implementation in it throws ArrayTypeMismatchException.
    /// </summary>
    ICalendarEventData[] ICalendarScheduleData.EventsData => EventsData;

    #endregion

    #region Constructor

    [JsonConstructor]
    public CalendarScheduleData(DateTime startTime, CalendarEventData[] eventsData)
    {
        StartTime = startTime;
        EventsData = eventsData;
    }

    #endregion
}
