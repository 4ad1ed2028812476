/// <summary>
/// Wires up a map scene in its constructor alone. View spawn points and exits are copied into the
/// model before any controller is created. It then creates controllers for guest generation, guest
/// reactions, the management center, attractions, the entrance, attraction timers, calendar
/// notifications, timed generators and build feedback. Created instances are not kept by this
/// class.
/// </summary>
public class MapController
{
    #region Constructors

    public MapController(MapModel model, ManagementCenterModel managementCenterModel, MapView view,
        GuestViewFactory guestFactory, CameraDrag camera, FullscreenRaycastBlocker raycastBlocker, 
        CalendarModel calendarEvents, ITutorialStepStateProvider tutorialStepStateProvider)
    {
        foreach (var point in view.GuestSpawnPoints)
        {
            model.AddGuestSpawnPosition(point.position);
        }

        foreach (var exitView in view.MapExits)
        {
            model.CreateMapExit(exitView.Position);
        }

        new GuestGeneratorController(model.GuestGenerator, guestFactory);
        GuestReactionControllerFactory.Create(model.GuestReactionModel);
        
        ManagementCenterControllerFactory.CreateController(managementCenterModel, view);

        MapEntityControllerFactory.CreateMapAttractionControllers(model, view);
        MapEntityControllerFactory.CreateMapEntranceController(model, view);
        MapEntityControllerFactory.CreateAttractionTimerUIControllers(model, view);
        MapEntityControllerFactory.CreateCalendarNotificationController(calendarEvents, view, tutorialStepStateProvider);
        TimedGeneratorControllerFactory.Create(model, view);
        
        new AttractionBuildFeedbackController(managementCenterModel, view, camera, view, raycastBlocker);
    }
    #endregion
}
