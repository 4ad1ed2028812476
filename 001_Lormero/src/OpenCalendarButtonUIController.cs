/*
 * Drives the calendar open button and its notification bubble. EvaluateNotification runs at
 * construction, on model events, when the button becomes enabled and on remote switch changes. If
 * the remote calendar switch is off, it hides everything. It hides the bubble and timer unless the
 * schedule-unlock tutorial step is in progress or complete. Otherwise it shows the bubble with
 * workstation and boost icons for the first available event. When none is available but some event
 * is neither expired nor boosted, it counts down to that event once a second and evaluates again
 * when the countdown runs out. Clicks open the calendar or trigger the available event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zaldetro.Analytics;
using Lormero;
using Lormero.RemoteConfig;
using UnityEngine;
using RemoteSettings = Lormero.RemoteConfig.RemoteSettings;

public class OpenCalendarButtonUIController : IDisposable
{
    private readonly CalendarModel model;
    private readonly OpenCalendarButton view;
    private readonly IMapSettings mapSettings;
    private readonly ITutorialStepStateProvider tutorialStepState;

    private readonly UniqueCoroutine timerRoutine;

    public OpenCalendarButtonUIController(
        CalendarModel model,
        OpenCalendarButton view,
        IMapSettings mapSettings,
        ITutorialStepStateProvider tutorialStepState)
    {
        this.model = model;
        this.view = view;
        this.mapSettings = mapSettings;
        this.tutorialStepState = tutorialStepState;

        model.OnEventAvailable += EvaluateNotification;
        model.OnAvailableEventExpired += EvaluateNotification;
        model.OnEventTriggered += EvaluateNotification;
        model.OnActiveScheduleChange += EvaluateNotification;

        view.OnClick += OnClickHandler;
        view.TriggerNotification.OnClick += OnTriggerNotificationClick;
        view.OnEnabled += EvaluateNotification;

        timerRoutine = new UniqueCoroutine(view);
        
        RemoteSettings.CalendarAB.OnValueChange += OnCalendarABChange;
        
        EvaluateNotification(); // 立即执行一次
    }

    private void OnCalendarABChange()
    {
        // The button is activated first because evaluation returns early while the button is not
        // active in the hierarchy.
        if (RemoteSettings.CalendarAB.Value)
        {
            view.SetActive(true); // 先打开按钮
            EvaluateNotification();
        }
        else
        {
            view.TriggerNotification.SetActive(false);
            view.SetActive(false);
        }
    }

    /// <summary>
    /// Lets events that pass an event model share the parameterless evaluation; the argument is
    /// ignored.
    /// </summary>
    private void EvaluateNotification(ICalendarEventModel a)
    {
        EvaluateNotification();
    }

    private void EvaluateNotification()
    {
        // 1. 按钮不在场景里 → 不显示
        if (!view.gameObject.activeInHierarchy)
        {
            // Only the bubble is hidden here; the button's own state and the timer are left
            // untouched.
            view.TriggerNotification.SetActive(false);
            return;
        }

        // 2. 主开关关闭 → 彻底隐藏
        var isSwitchOn = RemoteSettings.CalendarAB.Value;
        if (!isSwitchOn)
        {
            view.TriggerNotification.SetActive(false);
            view.SetActive(false);
            return;
        }
        
        // 4. 教程未完成/未开始 → 不显示
        if (!tutorialStepState.IsStepComplete(TutorialStepId.ScheduleUnlock) &&
            !tutorialStepState.IsStepInProgress(TutorialStepId.ScheduleUnlock))
        {
            view.TriggerNotification.SetActive(false);
            view.SetTimerActive(false);
            return;
        }

        // 5. 没有 ActiveSchedule → 不显示提示框
        if (model.ActiveSchedule == null)
        {
            view.TriggerNotification.SetActive(false);
            return;
        }

        // 6. 查找可领取活动
        var nextModel = model.ActiveSchedule.Events.FirstOrDefault(x => x.Available);
        // Both this flag and the bubble's SetActive below follow whether an available event
        // exists.
        view.SetNotificationActive(nextModel != null);

        if (nextModel != null)
        {
            view.TriggerNotification.SetWorkstationIcon(
                mapSettings.WorkstationIcons.GetById(nextModel.WorkstationId).Icon);
            view.TriggerNotification.SetBoostIcon(
                ResourcesDatabase<CalendarBoostIconDatabase>.Instance.Get(nextModel.Type));
        }
        
        // 7. 显示/隐藏提示框
        view.TriggerNotification.SetActive(nextModel != null);

        // 8. 显示倒计时文本
        if (nextModel == null)
        {
            // Any and First use the same condition, so the First call below always finds an event.
            if (model.ActiveSchedule.Events.Any(x => !x.TimeToAcceptExpired && !x.BoostActive))
            {
                view.SetTimerActive(true);
                var firstEvent = model.ActiveSchedule.Events.First(x => !x.TimeToAcceptExpired && !x.BoostActive);
                // Every evaluation that reaches this point calls Start again for the current first
                // pending event.
                timerRoutine.Start(TimerText(firstEvent));
                return;
            }
        }

        // Reached when an event is available or when no event is still pending, so no countdown is
        // shown.
        view.SetTimerActive(false);
    }

    private void OnClickHandler()
    {
        // 加数据统计
        model.Interact();
        ZaldetroAnalytics.Event("event_display");
        
        Debug.Log("dev------打开体育赛事----event_display--------");
    }

    private void OnTriggerNotificationClick()
    {
        model.TriggerAvailableEvent();
    }

    private IEnumerator TimerText(ICalendarEventModel nextModel)
    {
        TimeSpan remainingTimeToAvailable;

        // The do-while writes the text at least once: with zero remaining it shows zero, waits one
        // second and then evaluates again.
        do
        {
            remainingTimeToAvailable = nextModel.RemainingTimeToAvailable;
            view.SetTimerText(remainingTimeToAvailable);
            yield return Yielder.WaitOneSecond;
        } while (remainingTimeToAvailable > TimeSpan.Zero);

        // 活动到期后重新评估
        EvaluateNotification();
    }


    public void Dispose()
    {
        timerRoutine.Dispose();

        model.OnEventAvailable -= EvaluateNotification;
        model.OnAvailableEventExpired -= EvaluateNotification;
        model.OnEventTriggered -= EvaluateNotification;
        model.OnActiveScheduleChange -= EvaluateNotification;

        view.OnClick -= OnClickHandler;
        view.TriggerNotification.OnClick -= OnTriggerNotificationClick;
        view.OnEnabled -= EvaluateNotification;
        
        RemoteSettings.CalendarAB.OnValueChange -= OnCalendarABChange;
    }
}
