/*
 * Runtime model of one calendar schedule, built from its stored data. Initialize creates an event
 * model for each stored event, hands it the following event's data, and forwards its
 * notifications. When enough events are triggered in a non-tutorial schedule, the model pays a
 * one-time hard currency reward and reports the triggers and reward to analytics.
 * NextScheduleStartTime tells CalendarModel when the next schedule may begin.
 */
using Lormero;
using System;
using System.Linq;
using UnityEngine;

public class CalendarScheduleModel : ICalendarScheduleModel
{
    public ICalendarEventModel[] Events { get; private set; }
    public bool IsTutorial { get; private set; }
    /// <summary>
    /// Taken from the first event, so it throws when the schedule has no events.
    /// </summary>
    public MapId MapId => data.EventsData[0].MapId;
    public DateTime StartTime => data.StartTime;
    public DateTime EndTime => data.StartTime.AddSeconds(settings.ScheduleDuration);
    public DateTime NextScheduleStartTime
    {
        get
        {
            // Tutorial doesn't have cooldown time
            if (IsTutorial)
            {
                if (Events.All(x => x.BoostTriggered && !x.BoostActive))
                {
                    // All tutorial boosts were triggered and are expired. New schedule can spawn.
                    return DateTime.MinValue;
                }
                else
                {
                    // Boosts are still unclaimed or active. CalendarModel should never check for schedule change until these conditions are updated.
                    return DateTime.MaxValue;
                }
            }

            return EndTime.AddSeconds(settings.NewScheduleCooldown);
        }
    }

    public int HardCurrencyReward => settings.HardCurrencyReward;
    /// <summary>
    /// The product is truncated toward zero: 7 events at a ratio of 0.5 give 3.5, so 3 triggered
    /// events are needed. A ratio of 0 makes Initialize mark the reward as already given.
    /// </summary>
    public int EventsRequiredForReward => (int)(Events.Length * settings.PrizeRequirementRatio);

    public event Action<ICalendarEventModel> OnEventTriggered;
    public event Action<ICalendarEventModel> OnEventAvailable;
    public event Action OnAvailableEventExpired;
    public event Action<CurrencyInfo> OnScheduleRewardGranted;

    public int TriggeredEventCount => Events.Count(x => x.BoostTriggered);

    private bool rewarded = false;
    private readonly ICalendarScheduleData data;
    private readonly ICalendarEventModelFactory eventModelFactory;
    private readonly HardCurrencyWallet hardCurrencyWallet;
    private readonly ICalendarGeneralSettings settings;
    private readonly ICoroutineRunner coroutineRunner;
    private readonly IAnalyticsManager analytics;

    public CalendarScheduleModel(ICalendarScheduleData data, ICalendarEventModelFactory eventModelFactory, HardCurrencyWallet hardCurrencyWallet, ICalendarGeneralSettings settings, ICoroutineRunner coroutineRunner, IAnalyticsManager analytics)
    {
        this.eventModelFactory = eventModelFactory;
        this.hardCurrencyWallet = hardCurrencyWallet;
        this.settings = settings;
        this.coroutineRunner = coroutineRunner;
        this.analytics = analytics;
        this.data = data;
    }

    public void Initialize(bool appStarting)
    {
        // Events must be built before TriggeredEventCount, NextScheduleStartTime or any other
        // property that reads it is used.
        Events = new CalendarEventModel[data.EventsData.Length];

        for (int i = 0; i < Events.Length; i++)
        {
            // ElementAtOrDefault passes null as the next event's data for the last event.
            var model = eventModelFactory.Create(data.EventsData[i], data.EventsData.ElementAtOrDefault(i + 1), coroutineRunner, appStarting);

            model.OnTriggered += OnEventTriggeredHandler;
            model.OnEventAvailable += OnEventAvailableHandler;
            model.OnAvailableEventExpired += OnAvailableEventExpiredHandler;

            Events[i] = model;
            // One tutorial event is enough to mark the whole schedule as tutorial.
            IsTutorial |= model.IsTutorialEvent;
        }

        // A restored schedule that already has enough triggered events is marked rewarded without
        // paying again. A payout therefore only comes from a trigger during this model's lifetime.
        if (TriggeredEventCount >= EventsRequiredForReward) rewarded = true;
    }

    private void OnEventAvailableHandler(ICalendarEventModel model) => OnEventAvailable?.Invoke(model);
    private void OnAvailableEventExpiredHandler() => OnAvailableEventExpired?.Invoke();

    public void TriggerAvailableEvent()
    {
        // Only the first available event is triggered, and nothing happens if none is available.
        Events.FirstOrDefault(x => x.Available)?.Trigger();
    }

    private void OnEventTriggeredHandler(ICalendarEventModel model)
    {
        OnEventTriggered?.Invoke(model);
        // Analytics receives the event's index in this schedule and the wallet balance before any
        // reward below is earned.
        analytics.ScheduleEventAccepted(model.EventId, Events.Length, Events.IndexOf(model), hardCurrencyWallet.Current);

        // The rewarded flag prevents a second payout after the threshold is crossed, and tutorial
        // schedules never pay.
        if (!rewarded && !IsTutorial && TriggeredEventCount >= EventsRequiredForReward)
        {
            GrantReward();
        }
    }

    private void GrantReward()
    {
        hardCurrencyWallet.Earn(settings.HardCurrencyReward, CurrencyEarnSource.Calendar);
        rewarded = true;
        var cInfo = new CurrencyInfo(settings.HardCurrencyReward, CurrencyType.Hard, MapId.Invalid);
        analytics.ScheduleBonusCollected(Events.Length, hardCurrencyWallet.Current, cInfo);
        OnScheduleRewardGranted?.Invoke(cInfo);
    }
}
