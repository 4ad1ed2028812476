/*
 * Opens the calendar screen when the model reports an interaction. It creates the view on first
 * use, attaches its close listener once, activates it and pushes the model's active schedule into
 * a child schedule controller before raising OnOpen. That schedule controller is built on the
 * first sync from the view's CalendarScheduleUIView child, which is found even if inactive. Active
 * schedule changes are pushed only while the view is active in the hierarchy. Closing through the
 * view or the non-stackable UI interface deactivates the view and disables the schedule
 * controller.
 */
using System;

public class CalendarUIController : INonStackableUI, IDisposable
{
    private readonly CalendarModel model;
    private readonly Lazy<CalendarUIView> view;
    private readonly IMapSettings mapSettings;
    private readonly IEarnItemFeedback earnItemFeedback;

    private CalendarScheduleUIController scheduleController;
    public event Action<INonStackableUI> OnOpen;

    public CalendarUIController(
        CalendarModel model, 
        Lazy<CalendarUIView> view, 
        IMapSettings mapSettings,
        IEarnItemFeedback earnItemFeedback)
    {
        this.model = model;
        this.view = view;
        this.mapSettings = mapSettings;
        this.earnItemFeedback = earnItemFeedback;
        
        model.OnActiveScheduleChange += OnActiveScheduleChange;
        model.OnInteract += Enable;
    }

    void INonStackableUI.Close()
    {
        Disable();
    }
    
    private void OnActiveScheduleChange()
    {
        // Checking IsValueCreated first avoids creating the view just to test whether it is
        // visible.
        if (view.IsValueCreated && view.Value.gameObject.activeInHierarchy)
        {
            SyncSchedule();
        }
    }
    
    private void Enable()
    {
        InitializeView();

        view.Value.SetActive(true);

        // Syncing here guarantees scheduleController exists before Enable is called on it below.
        SyncSchedule();
        
        scheduleController.Enable();

        OnOpen?.Invoke(this);
    }

    private void Disable()
    {
        // The schedule controller is only created after the view exists, so this early return also
        // keeps the next lines from touching a null scheduleController.
        if (!view.IsValueCreated)
        {
            return;
        }

        view.Value.SetActive(false);
        scheduleController.Disable();
    }

    private void InitializeView()
    {
        if (view.IsValueCreated)
        {
            return;
        }

        AddViewListeners();
    }

    private void AddViewListeners()
    {
        view.Value.OnClose += HandleViewClose;
    }

    private void HandleViewClose()
    {
        Disable();
    }

    private void SyncSchedule()
    {
        if (scheduleController == null)
        {
            scheduleController = CreateScheduleController();
        }
        
        scheduleController.SetCalendarScheduleModel(model.ActiveSchedule);
    }

    private CalendarScheduleUIController CreateScheduleController()
    {
        return new CalendarScheduleUIController(view.Value.GetComponentInChildren<CalendarScheduleUIView>(true), mapSettings, earnItemFeedback);
    }

    public void Dispose()
    {
        model.OnInteract -= Enable;
        model.OnActiveScheduleChange -= OnActiveScheduleChange;

        if (view.IsValueCreated)
        {
            view.Value.OnClose -= HandleViewClose;
        }

        scheduleController?.Disable();
        // Clearing the field means a later sync would build a fresh schedule controller from the
        // view.
        scheduleController = null;
    }
}
