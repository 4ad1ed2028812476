/*
 * Creates the concrete calendar event model for a piece of event data. It picks the subclass by
 * event type and passes in the matching boost provider from the current game session, the shared
 * time provider and the pause notifier. A static instance, created lazily, uses the remote
 * calendar settings and the analytics manager. The public constructor accepts other settings and
 * analytics.
 */
using System;
using CryptoUtils;
using Lormero.Services.MyGameplay.Foundation;

public class CalendarEventModelFactory : ICalendarEventModelFactory
{
    #region Fields

    private static CalendarEventModelFactory _instance;

    private readonly ICalendarGeneralSettings settings;
    private readonly IAnalyticsManager analytics;

    /// <summary>
    /// Built on first access; later reads return the same object.
    /// </summary>
    public static CalendarEventModelFactory Instance => _instance ??= CreateDefaultInstance();

    #endregion

    #region Constructor

    public CalendarEventModelFactory(ICalendarGeneralSettings settings, IAnalyticsManager analytics)
    {
        this.settings = settings;
        this.analytics = analytics;
    }

    #endregion

    #region Instantiation

    private static CalendarEventModelFactory CreateDefaultInstance()
    {
        return new CalendarEventModelFactory(RemoteCalendarEventSettings.Instance.GeneralSettings, AnalyticsManager.Instance);
    }

    #endregion

    #region ICalendarEventModelFactory

    public ICalendarEventModel Create(ICalendarEventData currentData, ICalendarEventData nextData, ICoroutineRunner coroutineRunner, bool appStarting)
    {
        // Only Income, RoundTime and GuestRate are handled; any other type throws
        // NotImplementedException. A new CalendarEventType needs both a case here and a model
        // subclass.
        return currentData.EventType switch
        {
            CalendarEventType.Income => CreateIncomeCalendarEventModel(currentData, nextData, coroutineRunner, appStarting),
            CalendarEventType.RoundTime => CreateRoundTimeCalendarEventModel(currentData, nextData, coroutineRunner, appStarting),
            CalendarEventType.GuestRate => CreateGuestRateCalendarEventModel(currentData, nextData, coroutineRunner, appStarting),
            _ => throw new NotImplementedException()
        };
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// GameSession.Current is read when this is called, so each model binds to the boost manager of
    /// the session active at creation. Building the model also starts its timer coroutine on the
    /// given runner.
    /// </summary>
    private IncomeCalendarEventModel CreateIncomeCalendarEventModel(ICalendarEventData currentData, ICalendarEventData nextData, ICoroutineRunner coroutineRunner, bool appStarting)
        => new IncomeCalendarEventModel(GameSession.Current.TimedBoostManager.IncomeBoost, currentData, nextData, settings, DateTimeProvider.Instance, coroutineRunner, ApplicationSession.PauseNotifier, analytics, appStarting);

    private RoundTimeCalendarEventModel CreateRoundTimeCalendarEventModel(ICalendarEventData currentData, ICalendarEventData nextData, ICoroutineRunner coroutineRunner, bool appStarting)
        => new RoundTimeCalendarEventModel(GameSession.Current.TimedBoostManager.RoundTimeBoost, currentData, nextData, settings, DateTimeProvider.Instance, coroutineRunner, ApplicationSession.PauseNotifier, analytics, appStarting);

    private GuestRateCalendarEventModel CreateGuestRateCalendarEventModel(ICalendarEventData currentData, ICalendarEventData nextData, ICoroutineRunner coroutineRunner, bool appStarting)
        => new GuestRateCalendarEventModel(GameSession.Current.TimedBoostManager.GuestRateBoost, currentData, nextData, settings, DateTimeProvider.Instance, coroutineRunner, ApplicationSession.PauseNotifier, analytics, appStarting);

    #endregion
}
