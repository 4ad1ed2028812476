/*
 * Shows a calendar schedule: one CalendarEventUIController per event row, the bonus reward,
 * progress toward that reward and a countdown to the next schedule. SyncView rebuilds the rows and
 * texts; it runs on Enable, on a model swap while the view is visible, and whenever an event is
 * triggered. Rows are created on demand and never destroyed; rows left over are only disabled.
 * Reward grants are passed to the earn-item feedback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lormero.Formatters;
using UnityEngine;

public class CalendarScheduleUIController
{
    private readonly CalendarScheduleUIView view;
    private readonly IMapSettings mapSettings;
    private readonly IEarnItemFeedback earnItemFeedback;

    private ICalendarScheduleModel model;

    private readonly List<CalendarEventUIController> eventControllers = new List<CalendarEventUIController>();
    private readonly LocalizedText bonusRewardText = new LocalizedText("Main/schedule_bonus_reward_description");

    public CalendarScheduleUIController(CalendarScheduleUIView view, IMapSettings mapSettings, IEarnItemFeedback earnItemFeedback)
    {
        this.view = view;
        this.mapSettings = mapSettings;
        this.earnItemFeedback = earnItemFeedback;
    }

    public void SetCalendarScheduleModel(ICalendarScheduleModel model)
    {
        if (this.model != null)
        {
            RemoveModelListeners();
        }

        this.model = model;
        AddModelListeners();

        // An inactive view is synced later by Enable, so here the swap only subscribes.
        if (view.gameObject.activeInHierarchy)
        {
            SyncView();
        }
    }

    public void Enable()
    {
        view.ResetScroll();
        view.SetActive(true);
        SyncView();
    }

    public void Disable()
    {
        // Each row controller unsubscribes from its event and stops its own timer.
        eventControllers.ForEach(x => x.Disable());
        view.SetActive(false);
    }

    private void SyncView()
    {
        FillEntries();
        view.SetBonusRewardActive(!model.IsTutorial);
        view.SetBonusRewardText(bonusRewardText.Format(model.HardCurrencyReward));
        view.SetNextScheduleActive(!model.IsTutorial);
        view.SetNextScheduleEntryAsLastSibling();
        // Progress is capped at the required count; e.g. 7 triggered with 5 required shows 5 of
        // the 5 required. A schedule that requires none, such as the tutorial's, counts one.
        int eventsRequired = Mathf.Max(1, model.EventsRequiredForReward);
        view.SetProgress(Mathf.Min(model.TriggeredEventCount, eventsRequired), eventsRequired);

        // The countdown coroutine runs on the view, and Unity cannot start a coroutine on an
        // inactive GameObject. The check therefore comes after the static parts are set.
        if (!view.gameObject.activeInHierarchy)
        {
            return;
        }

        if (!model.IsTutorial)
        {
            view.StartCoroutine(NextScheduleTimerRoutine(view));
        }
    }

    private void FillEntries()
    {
        // Views are added until there is one per event. For example, 3 views and 5 events add 2,
        // while 5 views and 3 events add none.
        for (int i = view.EventViews.Count; i < model.Events.Length; i++)
        {
            view.EventViews.Add(CalendarViewFactory.CreateCalendarEventUIView(view.EventsContainer));
        }

        // The controller count follows the view count, so each view gets one controller at the
        // same index.
        for (int i = eventControllers.Count; i < view.EventViews.Count; i++)
        {
            eventControllers.Add(new CalendarEventUIController(view.EventViews[i], mapSettings));
        }

        for (int i = 0; i < eventControllers.Count; i++)
        {
            // && binds tighter than ||. A row is disabled when it has no event, or when its
            // event's accept time has run out and its boost is not running. With 5 rows and 3
            // events, rows 3 and 4 are disabled; an expired event with an active boost stays
            // shown.
            if (i >= model.Events.Length || model.Events[i].TimeToAcceptExpired && !model.Events[i].BoostActive)
            {
                eventControllers[i].Disable();
            }
            else
            {
                eventControllers[i].Enable(model.Events[i]);
            }
        }
    }

    private IEnumerator NextScheduleTimerRoutine(CalendarScheduleUIView view)
    {
        // Runs until Unity stops the view's coroutines, as it does when the view's GameObject is
        // deactivated. A negative span is passed to the formatter as it is.
        while (true)
        {
            view.SetNextScheduleTimerText(TimeFormatter.Format(model.NextScheduleStartTime - DateTime.UtcNow));
            yield return Yielder.WaitOneSecond;
        }
    }
    private void AddModelListeners()
    {
        model.OnScheduleRewardGranted += OnScheduleRewardGranted;
        model.OnEventTriggered += OnCalendarEventTriggered;
    }

    private void RemoveModelListeners()
    {
        model.OnScheduleRewardGranted -= OnScheduleRewardGranted;
        model.OnEventTriggered -= OnCalendarEventTriggered;
    }

    private void OnScheduleRewardGranted(CurrencyInfo reward)
    {
        earnItemFeedback.Show(reward);
    }

    private void OnCalendarEventTriggered(ICalendarEventModel obj) 
    {
        SyncView();

        Zaldetro.Analytics.ZaldetroAnalytics.Event("event_conducted");

        Debug.Log("dev--------举办体育赛事-----");
    }
}
