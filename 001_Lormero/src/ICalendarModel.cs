/*
 * Owns the active calendar schedule and exposes event available, triggered and expired events
 * alongside a schedule change event. It has Initialize and Dispose, plus Interact and
 * TriggerAvailableEvent for player actions.
 */
using System;

public interface ICalendarModel
{
    ICalendarScheduleModel ActiveSchedule {get; }
    event Action OnInteract;
    event Action OnActiveScheduleChange;
    event Action<ICalendarEventModel> OnEventAvailable;
    event Action<ICalendarEventModel> OnEventTriggered;
    event Action OnAvailableEventExpired;
    void Dispose();
    void Initialize();
    void Interact();
    void TriggerAvailableEvent();
}
