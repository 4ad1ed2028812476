/// <summary>
/// Generates calendar schedules. A tutorial schedule has one fixed event 40 seconds after now. A
/// random schedule spreads its events over the configured schedule duration, and each event's data
/// comes from the injected event data factory.
/// </summary>
public class CalendarScheduleDataFactory : ICalendarScheduleDataFactory
{
    #region Fields

    private readonly IDateTimeProvider timeProvider;
    private readonly IRandomProvider random;
    private readonly ICalendarGeneralSettings settings;
    private readonly ICalendarEventDataFactory calendarEventGenerator;

    #endregion

    #region Constructor

    public CalendarScheduleDataFactory(IDateTimeProvider timeProvider, IRandomProvider random, ICalendarGeneralSettings settings, ICalendarEventDataFactory calendarEventGenerator)
    {
        this.timeProvider = timeProvider;
        this.random = random;
        this.settings = settings;
        this.calendarEventGenerator = calendarEventGenerator;
    }

    #endregion

    #region Public Methods

    public ICalendarScheduleData CreateTutorialSchedule()
    {
        var startTime = timeProvider.UtcNow;

        var eventsData = new CalendarEventData[]
        {
            calendarEventGenerator.CreateTutorialEvent(startTime.AddSeconds(40))
        };

        return new CalendarScheduleData(startTime, eventsData);
    }

    public ICalendarScheduleData CreateSchedule(float startTimeOffset)
    {
        // The +1 makes EventsPerScheduleMax itself a possible count if the integer Range excludes
        // its upper bound.
        var eventCount = random.Range(settings.EventsPerScheduleMin, settings.EventsPerScheduleMax + 1);
        var eventsData = new CalendarEventData[eventCount];

        // A positive offset moves the schedule start into the past, so early events may already be
        // due.
        var startTime = timeProvider.UtcNow.AddSeconds(-startTimeOffset);

        var eventDuration = settings.ScheduleDuration / eventCount;

        var worstDurationTime = settings.TimeToAccept + settings.MaxDurationTime;

        var seconds = 0f;

        for (var i = 0; i < eventCount; i++)
        {
            // The gaps add up. With ScheduleDuration 3600 and 4 events, each slot is 900. With
            // TimeToAccept 60, MaxDurationTime 120 and ExtraPercentOverEventTime 1.5, the minimum
            // gap is 270. Events then fall at least 270 seconds apart, and the last is no later
            // than 3600 seconds after start.
            seconds += random.Range(worstDurationTime * settings.ExtraPercentOverEventTime, eventDuration);

            eventsData[i] = calendarEventGenerator.CreateRandom(startTime.AddSeconds(seconds));
        }

        return new CalendarScheduleData(startTime, eventsData);
    }

    #endregion
}
