/*
 * Places a clickable calendar notification over one attraction in the world when that attraction
 * has an available event. Model events, schedule changes and changes to the attraction's line mesh
 * all rerun EvaluateNotification. That method hides the notification unless four things hold: the
 * remote calendar switch is on, the schedule-unlock tutorial step is complete or in progress, the
 * attraction's line has a queue view, and the active schedule has an available event for this map
 * and workstation. An interaction or an expiring event hides it, a click triggers the available
 * event, and model disposal disposes this controller.
 */
using System;
using System.Linq;
using Lormero;
using Lormero.Platform.S2S;
using Lormero.RemoteConfig;
using UnityEngine;
using Object = UnityEngine.Object;
using RemoteSettings = Lormero.RemoteConfig.RemoteSettings;

public class CalendarWorldNotificationController : IDisposable
{
    private readonly MapId mapId;
    private readonly CalendarModel model;
    private readonly Lazy<CalendarWorldNotificationView> view;
    private readonly MapAttractionView attractionView;
    private readonly ITutorialStepStateProvider tutorialStepState;

    public CalendarWorldNotificationController(
        MapId mapId,
        CalendarModel model,
        Lazy<CalendarWorldNotificationView> view,
        MapAttractionView attractionView,
        ITutorialStepStateProvider tutorialStepState)
    {
        this.mapId = mapId;
        this.model = model;
        this.view = view;
        this.attractionView = attractionView;
        this.tutorialStepState = tutorialStepState;

        model.OnEventAvailable += OnEventAvailable;
        model.OnInteract += HideView;
        model.OnAvailableEventExpired += HideView;
        model.OnEventTriggered += OnEventTriggered;
        model.OnActiveScheduleChange += EvaluateNotification;
        model.OnDisposed += Dispose;

        attractionView.LineView.OnMeshChanged += EvaluateNotification;
    }

    private void OnEventTriggered(ICalendarEventModel model)
    {
        EvaluateNotification();
    }

    private void OnEventAvailable(ICalendarEventModel model)
    {
        EvaluateNotification();
    }

    private void HideView()
    {
        if (view.IsValueCreated)
        {
            view.Value.SetActive(false);
        }
    }

    private void EvaluateNotification()
    {
        var isSwitchOn = RemoteSettings.CalendarAB.Value;
        if (!isSwitchOn)
        {
            HideView();
            return;
        }

        if (!tutorialStepState.IsStepComplete(TutorialStepId.ScheduleUnlock) &&
            !tutorialStepState.IsStepInProgress(TutorialStepId.ScheduleUnlock))
        {
            HideView();
            return;
        }

        if (attractionView.LineView.QueueView == null)
        {
            HideView();
            return;
        }

        // The "is not true" test treats a null schedule the same as no matching event, so a
        // missing schedule also hides the notification.
        if (model.ActiveSchedule?.Events.Any(x => x.MapId == mapId && x.WorkstationId == attractionView.WorkstationId && x.Available) is not true)
        {
            HideView();
            return;
        }

        // Runs on every positive evaluation, but only subscribes the first time, when the view
        // does not yet exist.
        AddViewListeners();

        // Attach view to the world
        var rotation = view.Value.transform.rotation;
        // Passing false keeps local values on reparenting; the position is then set in world space
        // to the queue's particle pivot, and the rotation read before reparenting is put back.
        view.Value.transform.SetParent(attractionView.transform, false);
        view.Value.transform.position = attractionView.LineView.QueueView.ParticlePivot.transform.position;
        view.Value.transform.rotation = rotation;
        view.Value.SetActive(true);
    }

    private void AddViewListeners()
    {
        // Value is read only inside the not-created branch, so this first access both creates the
        // view and subscribes, and later calls add nothing.
        if (!view.IsValueCreated)
        {
            view.Value.OnClick += OnViewClick;
        }
    }

    private void OnViewClick()
    {
        model.TriggerAvailableEvent();
    }

    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnClick -= OnViewClick;
        }
    }

    public void Dispose()
    {
        HideView();
        RemoveViewListeners();

        model.OnEventAvailable -= OnEventAvailable;
        model.OnInteract -= HideView;
        model.OnAvailableEventExpired -= HideView;
        model.OnEventTriggered -= OnEventTriggered;
        model.OnActiveScheduleChange -= EvaluateNotification;
        model.OnDisposed -= Dispose;
        // The mesh subscription is undone too, because the attraction view is held independently
        // of the model.
        attractionView.LineView.OnMeshChanged -= EvaluateNotification;
    }
}
