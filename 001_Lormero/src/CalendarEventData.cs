/*
 * Immutable JSON records for one calendar event and its boost. With opt-in serialization only the
 * [JsonProperty] members are written. The get-only event properties are filled back through the
 * [JsonConstructor], whose parameter names match the property names.
 */
using Newtonsoft.Json;
using System;

[JsonObject(MemberSerialization.OptIn)]
public class CalendarEventBoostData
{
    [JsonProperty] public float Multiplier { get; set; }
    [JsonProperty] public float Duration { get; set; }
    /// <summary>
    /// CalendarModel checks HasValue here on every event of a tutorial schedule to decide whether
    /// that schedule is finished and should be replaced.
    /// </summary>
    [JsonProperty] public DateTime? TriggerTime { get; set; }
}

[JsonObject(MemberSerialization.OptIn)]
public class CalendarEventData : ICalendarEventData
{
    [JsonProperty] public string EventId { get; }
    [JsonProperty] public MapId MapId { get; }
    [JsonProperty] public WorkstationId WorkstationId { get; }
    [JsonProperty] public CalendarEventType EventType { get; }
    [JsonProperty] public string Title { get; }
    [JsonProperty] public string Description { get; }
    [JsonProperty] public DateTime StartTime { get; }
    [JsonProperty] public CalendarEventBoostData BoostData { get; }

    [JsonConstructor]
    public CalendarEventData(string eventId, MapId mapId, WorkstationId workstationId, CalendarEventType eventType, string title, string description, DateTime startTime, CalendarEventBoostData boostData)
    {
        EventId = eventId;
        MapId = mapId;
        WorkstationId = workstationId;
        EventType = eventType;
        Title = title;
        Description = description;
        StartTime = startTime;
        BoostData = boostData;
    }
}
