/// <summary>
/// Calendar event whose trigger starts a round time boost on the event's workstation through the
/// workstation boost provider.
/// </summary>
public class RoundTimeCalendarEventModel : CalendarEventModel
{
    #region Constructor

    public RoundTimeCalendarEventModel(IWorkstationTimedBoostProvider timedRoundBoost, ICalendarEventData currentData, ICalendarEventData nextData, ICalendarGeneralSettings settings, IDateTimeProvider dateTime, ICoroutineRunner coroutineRunner, IApplicationPauseNotifier pauseNotifier, IAnalyticsManager analytics, bool appStarting) 
        : base(currentData, nextData, settings, dateTime, coroutineRunner, pauseNotifier, analytics, appStarting)
    {
        this.timedRoundBoost = timedRoundBoost;
    }

    #endregion

    #region CalendarEventModel

    protected override void OnTrigger()
    {
        // Uses the remaining boost seconds, so a late or repeated trigger still ends at
        // TriggerTime plus BoostDuration.
        timedRoundBoost.ActivateWorkstationBoost(BOOST_ID, BoostMultiplier, (float)BoostRemainingDuration.TotalSeconds, data.MapId, data.WorkstationId);
    }

    #endregion

    #region Fields

    /// <summary>
    /// The id under which the provider tracks this boost; the income and guest rate events use
    /// different ids.
    /// </summary>
    private const string BOOST_ID = "CALENDAR_ROUND_TIME_BOOST";

    private readonly IWorkstationTimedBoostProvider timedRoundBoost;

    #endregion
}
