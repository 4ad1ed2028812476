/*
 * Builds and wires the calendar feature for the current game session. It assembles the model from
 * remote settings and factories, initializes it, and then creates the controllers for the calendar
 * screen, its open button and its timer badge. Dispose tears these down in turn.
 */
using Newtonsoft.Json;
using Lormero.RemoteConfig;
using System;
using System.Linq;
using UnityEngine;

public class CalendarManager : IDisposable
{
    public readonly CalendarModel Model;
    public readonly CalendarUIController UIController;
    public readonly OpenCalendarButtonUIController OpenCalendarButton;

    private readonly CalendarController controller;
    private readonly CalendarTimerUIController timerController;

    public CalendarManager(SportsCalendarData data)
    {
        // The map whose attractions feed event generation is the lower of two values: the highest
        // map in the session's game data and the highest map named by any remote calendar event.
        // So data up to map 4 with events up to map 3 picks 3. Both Max calls throw if their
        // collection is empty.
        var activeMapId = (MapId)Mathf.Min((int)GameSession.Current.AllGameData.Max(x => x.Key), (int)RemoteCalendarEventSettings.Instance.Events.Max(x => x.MapId));

        Model = new CalendarModel(
            DateTimeProvider.Instance,
            data,
            Lormero.RemoteConfig.RemoteSettings.CalendarSettings.Value.GeneralSettings,
            new CalendarScheduleDataFactory(
                DateTimeProvider.Instance,
                RandomProvider.Instance,
                Lormero.RemoteConfig.RemoteSettings.CalendarSettings.Value.GeneralSettings,
                new CalendarEventDataFactory(
                    RandomProvider.Instance,
                    Lormero.RemoteConfig.RemoteSettings.CalendarSettings.Value.Events,
                    MapModelFactory.GetViewlessModel(activeMapId).MapEntities.Attractions,
                    JsonConvert.DeserializeObject<CalendarEventTextsData>(Resources.Load<TextAsset>("Calendar/calendar-event-texts").text))),
            CalendarEventModelFactory.Instance,
            GameSession.Current.Player.WalletsManager.HardCurrencyWallet,
            GameContext.Current.CoroutineRunner,
            AnalyticsManager.Instance,
            GameContext.Current.MapManager.ManagementCenter);

        // Initialize runs here, before any controller is created, so the active schedule is
        // evaluated and its timer started first.
        Model.Initialize();

        var uiManager = GameSession.Current.UIManager;
        var canvas = uiManager.PersistentUI.FullScreenUIContainer;

        controller = new CalendarController(Model, uiManager.ItemEarnedFeedback);

        UIController = new CalendarUIController(Model, CalendarViewFactory.CreateLazyCalendarUIView(canvas), MapSettings.Load(activeMapId), uiManager.ItemEarnedFeedback);

        OpenCalendarButton = new OpenCalendarButtonUIController(Model, uiManager.PersistentUI.OpenCalendarButton, MapSettings.Load(activeMapId), GameSession.Current.TutorialModel);
        timerController = new CalendarTimerUIController(Model, CalendarViewFactory.CreateTimerLazy(uiManager.PersistentUI.UpperBadgeContainer));
    }

    public void Dispose()
    {
        // The model is disposed first, so its OnDisposed event is raised before the controllers
        // built on it are disposed.
        Model.Dispose();
        controller.Dispose();
        UIController.Dispose();
        timerController.Dispose();
        OpenCalendarButton.Dispose();
    }
}
