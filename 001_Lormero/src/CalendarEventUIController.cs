/*
 * Drives one calendar event row. Enable binds the row to an event model, subscribes to the model
 * and to the view's click, fills texts, icons and colors, and starts a timer coroutine that ticks
 * once per second. The timer shows the countdown that matches the event's state and calls Disable
 * once that countdown goes negative. Disable unsubscribes, stops the timer and hides the view. A
 * click triggers the event and records an analytics event.
 */
using System;
using System.Collections;
using Lormero.Formatters;
using UnityEngine;

public class CalendarEventUIController
{
    private readonly CalendarEventUIView view;
    private readonly IMapSettings mapSettings;

    private ICalendarEventModel model;
    private readonly UniqueCoroutine timerRoutine;

    public CalendarEventUIController(CalendarEventUIView view, IMapSettings mapSettings)
    {
        this.view = view;
        this.mapSettings = mapSettings;

        timerRoutine = new UniqueCoroutine(view);
    }

    public void Enable(ICalendarEventModel model)
    {
        // Listeners on a previous model are removed so a reused row does not keep reacting to the
        // old event.
        if (this.model != null)
        {
            RemoveModelListeners(this.model);
        }

        this.model = model;
        AddModelListeners(model);
        // The view is activated before SyncView because SyncView does nothing while the view is
        // inactive in the hierarchy.
        view.SetActive(true);
        SyncView();
        timerRoutine.Start(EventTimerRoutine(view));
    }

    public void Disable()
    {
        if (model != null)
        {
            RemoveModelListeners(model);
        }

        timerRoutine.Stop();
        view.SetActive(false);
    }

    private void SyncView()
    {
        if (!view.gameObject.activeInHierarchy)
        {
            return;
        }

        view.SetTitle(model.Title);
        view.SetDescription(model.Description);

        view.SetBoostDescription(model.Type.ToDescription().Format(model.BoostMultiplier, TimeFormatter.Format(model.BoostDuration)));

        view.SetIcon(mapSettings.WorkstationIcons.GetById(model.WorkstationId).Icon);
        view.SetBonusIcon(ResourcesDatabase<CalendarBoostIconDatabase>.Instance.Get(model.Type));

        // Both background colors come from the same color entry, found through the workstation's
        // attraction color id; only the field read differs.
        view.SetIconBackgroundColor(ResourcesDatabase<FullscreenUIColorDatabase>.Instance.GetById(mapSettings.AttractionColors.GetById(model.WorkstationId).Color).UnlockedSelection);
        view.SetBoostBackgroundColor(ResourcesDatabase<FullscreenUIColorDatabase>.Instance.GetById(mapSettings.AttractionColors.GetById(model.WorkstationId).Color).InactiveTabColor);

        view.SetInteractButton(model.State);
        view.SetActive(true);
    }

    private void AddModelListeners(ICalendarEventModel model)
    {
        model.OnEventAvailable += OnEventAvailable;
        model.OnAvailableEventExpired += Disable;
        model.OnTriggered += OnEventTriggered;
        view.OnClick += OnViewClick;
    }

    private void RemoveModelListeners(ICalendarEventModel model)
    {
        model.OnEventAvailable -= OnEventAvailable;
        model.OnAvailableEventExpired -= Disable;
        model.OnTriggered -= OnEventTriggered;
        view.OnClick -= OnViewClick;
    }

    private void OnEventAvailable(ICalendarEventModel eventModel)
    {
        SyncView();
    }

    private void OnEventTriggered(ICalendarEventModel eventModel)
    {
        SyncView();
    }

    private IEnumerator EventTimerRoutine(CalendarEventUIView view)
    {
        // The loop condition tests the value read before the one-second wait. A countdown of
        // 00:00:00 is still shown, and the next negative read ends the routine one tick later and
        // calls Disable. A state that matches none of the three cases keeps the previous value.
        TimeSpan remainingTime = TimeSpan.Zero;

        do
        {
            switch (model.State)
            {
                case CalendarEventState.Unavailable:
                    remainingTime = model.RemainingTimeToAvailable;
                    view.SetTimerActive(true);
                    break;
                case CalendarEventState.Available:
                    remainingTime = model.RemainingTimeToAccept;
                    // For an available tutorial event the countdown is hidden, but its text is
                    // still updated.
                    view.SetTimerActive(!model.IsTutorialEvent);
                    break;
                case CalendarEventState.InProgress:
                    remainingTime = model.BoostRemainingDuration;
                    view.SetTimerActive(true);
                    break;
            }

            if (remainingTime >= TimeSpan.Zero)
            {
                view.SetTimerText(TimeFormatter.Format(remainingTime));
            }

            yield return Yielder.WaitOneSecond;
        } while (remainingTime >= TimeSpan.Zero);

        Disable();
    }

    private void OnViewClick()
    {
        model.Trigger();

        Debug.Log("dev-----举办体育大赛---------");
        Zaldetro.Analytics.ZaldetroAnalytics.Event("event_conducted");

    }
}
