/*
 * One calendar schedule for a map: its event models, its start, end and next-schedule times, and a
 * hard currency reward with a required event count beside TriggeredEventCount.
 * OnScheduleRewardGranted passes the reward as CurrencyInfo.
 */
using System;

public interface ICalendarScheduleModel
{
    public event Action<ICalendarEventModel> OnEventTriggered;
    public event Action<ICalendarEventModel> OnEventAvailable;
    event Action OnAvailableEventExpired;
    event Action<CurrencyInfo> OnScheduleRewardGranted;
    ICalendarEventModel[] Events { get;}
    bool IsTutorial { get; }
    MapId MapId { get; }
    DateTime StartTime { get; }
    DateTime EndTime { get; }
    DateTime NextScheduleStartTime { get; }
    int HardCurrencyReward { get; }
    int EventsRequiredForReward { get; }
    int TriggeredEventCount { get; }
    void TriggerAvailableEvent();
}
