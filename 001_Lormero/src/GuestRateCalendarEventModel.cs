/// <summary>
/// Calendar event whose trigger starts a map-wide guest rate boost through the timed boost
/// provider, under its own boost id.
/// </summary>
public class GuestRateCalendarEventModel : CalendarEventModel
{
    #region Constructor

    public GuestRateCalendarEventModel(ITimedBoostProvider guestRateModifier, ICalendarEventData currentData, ICalendarEventData nextData, ICalendarGeneralSettings settings, IDateTimeProvider dateTime, ICoroutineRunner coroutineRunner, IApplicationPauseNotifier pauseNotifier, IAnalyticsManager analytics, bool appStarting)
        : base(currentData, nextData, settings, dateTime, coroutineRunner, pauseNotifier, analytics, appStarting)
    {
        this.guestRateModifier = guestRateModifier;
    }

    #endregion

    #region CalendarEventModel

    protected override void OnTrigger()
    {
        // Passes the remaining duration, not the full one, so a boost applied again ends at
        // TriggerTime plus BoostDuration. Only the map is passed, not the workstation.
        guestRateModifier.ActivateLocalBoost(BOOST_ID, BoostMultiplier, (float)BoostRemainingDuration.TotalSeconds, data.MapId);
    }

    #endregion

    #region Fields

    private const string BOOST_ID = "CALENDAR_GUEST_RATE_BOOST";

    private readonly ITimedBoostProvider guestRateModifier;

    #endregion
}
