/*
 * Manages the succession of calendar schedules. It keeps the stored schedule in
 * SportsCalendarData, wraps it in a CalendarScheduleModel and forwards that schedule's
 * notifications. It then polls once a second until the schedule's next start time, when it
 * evaluates again and generates a replacement if the cycle has ended. Initialize must be called
 * after construction to load the first schedule.
 */
using System;
using System.Collections;
using System.Linq;

public class CalendarModel : ICalendarModel, IDisposable
{
    public ICalendarScheduleModel ActiveSchedule { get; private set; }

    public event Action OnInteract;
    public event Action OnActiveScheduleChange;
    public event Action<ICalendarEventModel> OnEventAvailable;
    public event Action<ICalendarEventModel> OnEventTriggered;
    public event Action OnAvailableEventExpired;
    public event Action OnDisposed;

    private readonly IDateTimeProvider time;
    private readonly SportsCalendarData data;
    private readonly ICalendarGeneralSettings settings;
    private readonly ICalendarScheduleDataFactory scheduleGenerator;
    private readonly ICalendarEventModelFactory eventModelFactory;
    private readonly HardCurrencyWallet hardCurrencyWallet;
    private readonly ICoroutineRunner coroutineRunner;
    private readonly IAnalyticsManager analytics;
    private readonly IManagementCenterModel managementCenter;
    private readonly UniqueCoroutine scheduleTimerRoutine;
    private bool isDisposed;

    /// <summary>
    /// Seconds from a schedule's start to the earliest start of the next: active duration plus
    /// cooldown.
    /// </summary>
    private float ScheduleCycleDuration => settings.ScheduleDuration + settings.NewScheduleCooldown;

    public CalendarModel(
        IDateTimeProvider timeProvider,
        SportsCalendarData data,
        ICalendarGeneralSettings settings,
        ICalendarScheduleDataFactory scheduleGenerator,
        ICalendarEventModelFactory eventModelFactory,
        HardCurrencyWallet hardCurrencyWallet,
        ICoroutineRunner coroutineRunner,
        IAnalyticsManager analytics,
        IManagementCenterModel managementCenter
    )
    {
        time = timeProvider;
        this.data = data;
        this.settings = settings;
        this.scheduleGenerator = scheduleGenerator;
        this.eventModelFactory = eventModelFactory;
        this.hardCurrencyWallet = hardCurrencyWallet;
        this.coroutineRunner = coroutineRunner;
        this.analytics = analytics;
        this.managementCenter = managementCenter;

        scheduleTimerRoutine = new UniqueCoroutine(coroutineRunner);
        managementCenter.OnNewMapUnlock += OnNewMapUnlock;
    }

    public void Initialize()
    {
        EvaluateSchedule(appStarting: true);
    }

    public void CreateTutorialSchedule()
    {
        data.ActiveSchedule = scheduleGenerator.CreateTutorialSchedule();
        data.WasTutorialScheduleTriggered = true;
        EvaluateSchedule(appStarting: false);
    }

    public void Interact()
    {
        OnInteract?.Invoke();
    }

    public void TriggerAvailableEvent()
    {
        ActiveSchedule.TriggerAvailableEvent();
    }

    /// <summary>
    /// The running schedule model is left in place. The cleared data only matters at the next
    /// evaluation, which then sees no schedule and generates a fresh one.
    /// </summary>
    private void OnNewMapUnlock(MapId _)
    {
        // De activate current schedule to make sure the next schedule uses the new events
        data.ActiveSchedule = null;
    }

    private void EvaluateSchedule(bool appStarting)
    {
        // The end is now when no schedule is stored or a tutorial schedule has every boost
        // triggered. Otherwise it is start plus the full cycle, so a 10:00 start with 3600 s
        // duration and 600 s cooldown ends at 11:10.
        DateTime endTime;
        var now = time.UtcNow;

        if (data.ActiveSchedule == null)
        {
            endTime = now;
        }
        else if (data.ActiveSchedule.EventsData.Any(x => x.EventId == "TutorialEvent") && data.ActiveSchedule.EventsData.All(x => x.BoostData.TriggerTime.HasValue))
        {
            endTime = now;
        }
        else
        {
            endTime = data.ActiveSchedule.StartTime.AddSeconds(ScheduleCycleDuration);
        }

        if (endTime <= now)
        {
            // Until the tutorial schedule has been created, an ended or missing schedule is not
            // replaced. The method returns without building a model or restarting the timer.
            if (!data.WasTutorialScheduleTriggered) return;

            data.ActiveSchedule = scheduleGenerator.CreateSchedule(0);
        }

        // A fresh model is built from the stored data on every evaluation, even when the schedule
        // is unchanged, and its events are forwarded through this model's own events.
        var schedule = new CalendarScheduleModel(data.ActiveSchedule, eventModelFactory, hardCurrencyWallet, settings, coroutineRunner, analytics);

        schedule.OnEventAvailable += OnEventAvailableHandler;
        schedule.OnEventTriggered += OnEventTriggeredHandler;
        schedule.OnAvailableEventExpired += OnAvailableEventExpiredHandler;

        ActiveSchedule = schedule;
        schedule.Initialize(appStarting);

        OnActiveScheduleChange?.Invoke();
        scheduleTimerRoutine.Start(ScheduleTimerRoutine());
    }

    private void OnAvailableEventExpiredHandler() { OnAvailableEventExpired?.Invoke(); }
    private void OnEventTriggeredHandler(ICalendarEventModel model) => OnEventTriggered?.Invoke(model);
    private void OnEventAvailableHandler(ICalendarEventModel model) => OnEventAvailable?.Invoke(model);

    private IEnumerator ScheduleTimerRoutine()
    {
        // For a tutorial schedule NextScheduleStartTime stays DateTime.MaxValue until all boosts
        // are triggered and expired, so the loop keeps waiting. It then becomes MinValue, which
        // ends the loop at once.
        while (!isDisposed && time.UtcNow < ActiveSchedule.NextScheduleStartTime)
        {
            yield return Yielder.WaitOneSecond;
        }

        if (isDisposed) yield break;

        // Re-evaluating generates the next schedule if the cycle has ended and restarts this
        // routine for it.
        EvaluateSchedule(appStarting: false);
    }

    public void Dispose()
    {
        // The flag makes the polling routine stop at its next check instead of re-evaluating after
        // disposal.
        isDisposed = true;
        managementCenter.OnNewMapUnlock -= OnNewMapUnlock;
        OnDisposed?.Invoke();
    }
}
