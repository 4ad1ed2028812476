/// <summary>
/// Calendar event whose trigger starts an income boost on the event's workstation through the
/// workstation boost provider.
/// </summary>
public class IncomeCalendarEventModel : CalendarEventModel
{
    #region Constructor

    public IncomeCalendarEventModel(IWorkstationTimedBoostProvider incomeBoostManager, ICalendarEventData currentData, ICalendarEventData nextData, ICalendarGeneralSettings settings, IDateTimeProvider dateTime, ICoroutineRunner coroutineRunner, IApplicationPauseNotifier pauseNotifier, IAnalyticsManager analytics, bool appStarting)
        : base(currentData, nextData, settings, dateTime, coroutineRunner, pauseNotifier, analytics, appStarting)
    {
        this.incomeBoostManager = incomeBoostManager;
    }

    #endregion

    #region CalendarEventModel

    protected override void OnTrigger()
    {
        // Uses the remaining boost seconds, so the boost ends at TriggerTime plus BoostDuration
        // even when applied late.
        incomeBoostManager.ActivateWorkstationBoost(BOOST_ID, BoostMultiplier, (float)BoostRemainingDuration.TotalSeconds, data.MapId, data.WorkstationId);
    }

    #endregion

    #region Exposed Fields

    /// <summary>
    /// Public, unlike the other calendar boost ids, so code outside this class can refer to the
    /// income boost.
    /// </summary>
    public const string BOOST_ID = "CALENDAR_INCOME_MULTIPLIER";

    #endregion

    #region Fields

    private readonly IWorkstationTimedBoostProvider incomeBoostManager;

    #endregion
}
