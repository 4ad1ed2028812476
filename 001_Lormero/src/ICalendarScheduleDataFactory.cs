/// <summary>
/// Creates a schedule from a start time offset, or the tutorial schedule.
/// </summary>
public interface ICalendarScheduleDataFactory
{
    ICalendarScheduleData CreateSchedule(float startTimeOffset);
    ICalendarScheduleData CreateTutorialSchedule();
}
