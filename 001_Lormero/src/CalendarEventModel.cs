/*
 * Base model for one scheduled calendar event. It wraps the event data, works out availability and
 * boost state from the current UTC time, and lets subclasses apply the boost in OnTrigger. The
 * constructor converts the title and description, builds an AcceptEndTimeCalculator and starts a
 * coroutine that checks State once per second. That coroutine raises OnEventAvailable, and when
 * the event turns Unavailable it either auto-triggers the event or raises OnAvailableEventExpired,
 * then stops. Trigger writes the trigger time into the shared event data, which the calculator
 * also reads.
 */
using System;
using System.Collections;
using UnityEngine;

public abstract class CalendarEventModel : ICalendarEventModel
{
    #region Event Handling

    public event Action<CalendarEventModel> OnTriggered;
    public event Action<CalendarEventModel> OnEventAvailable;
    public event Action OnAvailableEventExpired;

    #endregion

    #region Exposed Fields

    public const string TUTORIAL_EVENT_ID = "TutorialEvent";

    #endregion

    #region Fields

    protected readonly ICalendarEventData data;
    private readonly ICalendarGeneralSettings settings;
    private readonly IDateTimeProvider time;
    private readonly IAnalyticsManager analytics;

    private readonly AcceptEndTimeCalculator acceptEndTimeCalculator;

    private readonly UniqueCoroutine timerRoutine;

    #endregion

    #region ICalendarEventModel

    public string Title { get; }
    public string Description { get; }
    public string EventId => data.EventId;
    public bool IsTutorialEvent => EventId == TUTORIAL_EVENT_ID;
    public MapId MapId => data.MapId;
    public WorkstationId WorkstationId => data.WorkstationId;
    public CalendarEventType Type => data.EventType;
    public DateTime StartTime => data.StartTime;
    public TimeSpan TimeSinceStart => time.UtcNow - data.StartTime;
    public float BoostMultiplier => data.BoostData.Multiplier;
    public float BoostDuration => data.BoostData.Duration;

    public DateTime? TriggerTime 
    {
        get => data.BoostData.TriggerTime;
        private set => data.BoostData.TriggerTime = value;
    }
    
    /// <summary>
    /// Counts down from TriggerTime plus BoostDuration. Triggered at 12:00:00 with 60 seconds, it
    /// gives 15 seconds at 12:00:45. After 12:01:00 it is negative, which BoostActive treats as
    /// inactive.
    /// </summary>
    public TimeSpan BoostRemainingDuration => TriggerTime.HasValue ? TriggerTime.Value.AddSeconds(BoostDuration) - time.UtcNow : TimeSpan.Zero;
    public bool BoostActive => BoostRemainingDuration > TimeSpan.Zero;
    public bool BoostTriggered => data.BoostData.TriggerTime.HasValue;
    /// <summary>
    /// The tutorial event never expires: TimeToAcceptExpired stays false, so it stays Available
    /// from its start until triggered.
    /// </summary>
    public DateTime AcceptEndTime => IsTutorialEvent ? DateTime.MaxValue : acceptEndTimeCalculator.AcceptEndTime;
    public TimeSpan RemainingTimeToAccept => AcceptEndTime - time.UtcNow;
    public bool TimeToAcceptExpired => AcceptEndTime < time.UtcNow;
    public TimeSpan RemainingTimeToAvailable => StartTime - time.UtcNow;
    public bool Available => !BoostTriggered && time.UtcNow >= StartTime && !TimeToAcceptExpired;

    public CalendarEventState State
    {
        get
        {
            // Available is checked first; it cannot hold together with an active boost, because it
            // requires that no trigger has happened.
            if (Available) return CalendarEventState.Available;
            if (BoostActive) return CalendarEventState.InProgress;
            return CalendarEventState.Unavailable;
        }
    }

        public void Trigger()
    {
        // Throws only when the event is neither available nor past its accept window. An event
        // whose window has run out can therefore still be triggered, which the auto-accept path in
        // TimerRoutine depends on.
        if (!Available && !TimeToAcceptExpired)
        {
            Debug.LogWarning($"TriggerTime.HasValue={data.BoostData.TriggerTime.HasValue}, utcNow={time.UtcNow}, StartTime{StartTime}, AcceptEndTime={AcceptEndTime}, EventId={EventId}");
            throw new InvalidOperationException("Unable to trigger expired event");
        }

        // An existing TriggerTime is kept, so triggering again resumes the boost with only its
        // remaining duration.
        if (!TriggerTime.HasValue)
        {
            TriggerTime = time.UtcNow;
        }

        if (IsTutorialEvent)
        {
            analytics.TutorialCalendarEventTriggered();
        }

        OnTrigger();
        OnTriggered?.Invoke(this);
    }

    private IEnumerator TimerRoutine()
    {
        // The state at start is the baseline, so a model created while already Available raises no
        // OnEventAvailable.
        var previousState = State;

        while (true)
        {
            var newState = State;

            if (previousState != newState)
            {
                switch (newState)
                {
                    case CalendarEventState.InProgress:
                        break;
                    case CalendarEventState.Available:
                        OnEventAvailable?.Invoke(this);
                        break;
                    case CalendarEventState.Unavailable:
                        // Reaching Unavailable ends the routine. If the boost was triggered, it
                        // was InProgress before, and the expiry event fires once the boost ends.
                        if (settings.AutoAccept && !BoostTriggered)
                        {
                            Trigger();
                        }
                        else
                        {
                            OnAvailableEventExpired?.Invoke();
                        }

                        yield break;
                }

                previousState = newState;
            }

            yield return Yielder.WaitOneSecond;
        }
    }

    #endregion

    #region Constructor

    protected CalendarEventModel(ICalendarEventData currentData, ICalendarEventData nextData, ICalendarGeneralSettings settings, IDateTimeProvider dateTimeProvider, ICoroutineRunner coroutineRunner, IApplicationPauseNotifier pauseNotifier, IAnalyticsManager analytics, bool appStarting)
    {
        data = currentData;
        this.settings = settings;
            
        // The texts are converted once here, not on every read.
        Title = (string)new LocalizedText(data.Title);
        Description = (string)new LocalizedText(data.Description);

        time = dateTimeProvider;
        this.analytics = analytics;

        acceptEndTimeCalculator = new AcceptEndTimeCalculator(currentData, nextData, settings, pauseNotifier, dateTimeProvider, appStarting);

        timerRoutine = new UniqueCoroutine(coroutineRunner);
        // The routine starts before the subclass constructor body sets its boost provider.
        timerRoutine.Start(TimerRoutine());
    }

    #endregion

    #region Abstract Methods

    protected abstract void OnTrigger();

    #endregion
}
