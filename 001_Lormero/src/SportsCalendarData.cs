/*
 * Saved calendar state: the active schedule and whether the tutorial schedule was already
 * triggered.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class SportsCalendarData : ISportsCalendarData
{
    public SportsCalendarData() { }

    /// <summary>
    /// JSON uses this constructor with the concrete type, because Newtonsoft cannot create the
    /// interface-typed property by itself.
    /// </summary>
    [JsonConstructor]
    public SportsCalendarData(CalendarScheduleData activeSchedule)
    {
        ActiveSchedule = activeSchedule;
    }

    public SportsCalendarData(ICalendarScheduleData activeSchedule)
    {
        ActiveSchedule = activeSchedule;
    }

    [JsonProperty]
    public ICalendarScheduleData ActiveSchedule { get; set; }

    [JsonProperty]
    public bool WasTutorialScheduleTriggered { get; set; }
}
