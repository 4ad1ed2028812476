/// <summary>
/// Holds the active calendar schedule as a read-write property.
/// </summary>
public interface ISportsCalendarData {
    ICalendarScheduleData ActiveSchedule { get; set; }
}
