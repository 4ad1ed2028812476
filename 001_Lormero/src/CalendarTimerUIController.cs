/*
 * Shows a countdown for a triggered calendar event's boost. Each trigger sets up the timer view on
 * first use, shows it and starts a loop. Once a second the loop writes the formatted remaining
 * boost time, and when the boost ends it hides the timer. Clicks on the view go to the model's
 * Interact.
 */
using System;
using System.Collections;
using Lormero;
using Lormero.Exceptions;
using Lormero.Formatters;

public class CalendarTimerUIController : IDisposable
{
    private readonly CalendarModel model;
    private readonly Lazy<CalendarTimerUIView> view;
    private readonly UniqueCoroutine timerRoutine = new UniqueCoroutine();

    public CalendarTimerUIController(CalendarModel model, Lazy<CalendarTimerUIView> view)
    {
        this.model = model;
        this.view = view;

        model.OnEventTriggered += OnEventTriggered;
    }

    private void InitializeView()
    {
        // The click listener and the coroutine host are set up only on the call that first creates
        // the view.
        if (view.IsValueCreated)
        {
            return;
        }

        AddViewListeners();

        timerRoutine.Setup(view.Value);
    }

    private void AddViewListeners()
    {
        view.Value.OnClick += OnViewClick;
    }

    private void RemoveViewListeners()
    {
        view.Value.OnClick -= OnViewClick;
    }

    private void OnViewClick()
    {
        model.Interact();
    }

    private void OnEventTriggered(ICalendarEventModel model)
    {
        InitializeView();

        view.Value.ShowTimer();

        timerRoutine.Start(TimerRoutine(model));
    }

    private IEnumerator TimerRoutine(ICalendarEventModel model)
    {
        while (model.BoostActive)
        {
            view.Value.SetTimerText(TimeFormatter.Format(model.BoostRemainingDuration, TimeFormatterUnit.All));
            // The text is refreshed once a second, so it can trail the actual remaining time by up
            // to a second.
            yield return Yielder.WaitOneSecond;
        }

        view.Value.HideTimer();
    }

    public void Dispose()
    {
        if (view.IsValueCreated)
        {
            RemoveViewListeners();
        }

        view.Value.HideTimer();
        model.OnEventTriggered -= OnEventTriggered;
    }
}
