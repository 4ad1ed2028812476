/*
 * Holds the tuning for one kind of calendar event on one map workstation: its id, its type, and
 * the min and max ranges that the event data factory draws a multiplier and duration from. Only
 * the private fields marked JsonProperty take part in JSON. The public getters expose them
 * read-only.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class CalendarEventSettings : ICalendarEventSettings, IEquatable<CalendarEventSettings>
{
    #region ICalendarEventSettings

    public string EventId => eventId;
    public MapId MapId => mapId;
    public WorkstationId WorkstationId => workstationId;
    public CalendarEventType EventType => eventType;
    public float MinMultiplier => minMultiplier;
    public float MaxMultiplier => maxMultiplier;
    public float MinDuration => minDuration;
    public float MaxDuration => maxDuration;

    #endregion

    #region Fields

    [JsonProperty]
    private string eventId;

    [JsonProperty]
    private MapId mapId;

    [JsonProperty]
    private WorkstationId workstationId;

    [JsonProperty]
    private CalendarEventType eventType;

    [JsonProperty]
    private float minMultiplier;

    [JsonProperty]
    private float maxMultiplier;

    [JsonProperty]
    private float minDuration;

    [JsonProperty]
    private float maxDuration;

    #endregion

    #region Constructor

    public CalendarEventSettings(string eventId, MapId mapId, WorkstationId workstationId, CalendarEventType eventType, float minMultiplier, float maxMultiplier, float minDuration, float maxDuration)
    {
        // A null id is stored as an empty string, so EventId is not null for objects built through
        // this constructor.
        this.eventId = eventId ?? "";
        this.mapId = mapId;
        this.workstationId = workstationId;
        this.eventType = eventType;
        this.minMultiplier = minMultiplier;
        this.maxMultiplier = maxMultiplier;
        this.minDuration = minDuration;
        this.maxDuration = maxDuration;
    }

    #endregion

    /// <summary>
    /// Compares every field by value. The floats use exact equality, so 1.5 and 1.5000001 count as
    /// different. CalendarSettings.Equals reaches this method through SequenceEqual.
    /// </summary>
    public bool Equals(CalendarEventSettings other)
    {
        return other != null
               && eventId == other.eventId
               && mapId == other.mapId
               && workstationId == other.workstationId
               && eventType == other.eventType
               && minMultiplier == other.minMultiplier
               && maxMultiplier == other.maxMultiplier
               && minDuration == other.minDuration
               && maxDuration == other.maxDuration;
    }
}
