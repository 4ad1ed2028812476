/*
 * Builds the map's entity controllers by pairing each model with its scene or UI view and passing
 * in shared services read from GameContext.Current and GameSession.Current, so those must be set
 * up before any method here runs. Attraction views are matched to models by WorkstationId. Each
 * method returns new controllers and keeps no reference to them, so their lifetime and disposal
 * belong to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class MapEntityControllerFactory
{
    public static List<MapAttractionController> CreateMapAttractionControllers(MapModel mapModel, MapView mapView)
    {
        // Capacity comes from all attractions, but only available ones are added, so the list can
        // end up shorter than its capacity.
        List<MapAttractionController> attractionControllers = new List<MapAttractionController>(mapModel.Attractions.Count);

        foreach (MapAttractionModel attraction in mapModel.AvailableAttractions)
        {
            // FirstOrDefault yields null when no view carries this attraction's id, and that null
            // is passed to the controller as is.
            MapAttractionView attractionView = mapView.Attractions.FirstOrDefault(x => x.WorkstationId == attraction.Id);
            MapAttractionController controller = new MapAttractionController(attraction, GameContext.Current.MapManager.EpicUpgrades, attractionView, GameSession.Current.AudioModel.SFX);
            attractionControllers.Add(controller);
        }

        return attractionControllers;
    }

    public static MapEntranceController CreateMapEntranceController(MapModel mapModel, MapView mapView)
    {
        return new MapEntranceController(mapModel.Entrance, GameContext.Current.MapManager.EpicUpgrades, mapView.Entrance, GameSession.Current.AudioModel.SFX);
    }

    public static MapEntranceUIController CreateMapEntranceUIController(IEpicUpgradeManagerModel epicUpgrades, MapModel mapModel, IWalletsProvider wallet, MapUIView mapView)
    {
        MapEntranceUIController entranceController = new MapEntranceUIController(epicUpgrades, mapModel.Entrance, mapModel.GuestGenerator, wallet, mapView.Entrance, GameSession.Current.AudioModel.SFX, ButtonClickFeedback.Instance, GameSession.Current.CameraManager.ActiveCamera,
            GameSession.Current.AdPlacementsWrapper, GameSession.Current.TutorialModel);

        return entranceController;
    }

    public static MapAttractionUIController CreateMapAttractionUIController(IEpicUpgradeManagerModel epicUpgrades, MapModel mapModel, IWalletsProvider wallet, MapUIView mapView)
    {
        // Map settings are loaded by the current game context id.
        return new MapAttractionUIController(epicUpgrades, mapModel.Attractions, wallet, mapView.Attractions, GameSession.Current.AudioModel.SFX, 
            ButtonClickFeedback.Instance, GameSession.Current.CameraManager.ActiveCamera, GameSession.Current.UIManager.Particles.HardCurrency,
            MapSettings.Load(GameContext.Current.Id));
    }

    public static List<MapEntityTimerUIController> CreateAttractionTimerUIControllers(MapModel mapModel, MapView mapView)
    {
        List<MapEntityTimerUIController> entityControllers = new List<MapEntityTimerUIController>(mapModel.Attractions.Count);

        foreach (IMapAttractionModel entity in mapModel.AvailableAttractions)
        {
            MapAttractionView attractionView = mapView.Attractions.FirstOrDefault(x => x.WorkstationId == entity.Id);
            // Unlike the method above, this one reads TimerPivot directly from the matched view,
            // so each available attraction must have a view here.
            MapEntityTimerUIController controller = new MapEntityTimerUIController(entity.RoundRunner, MapEntityTimerUIViewFactory.Create(attractionView.TimerPivot));
            entityControllers.Add(controller);
        }

        return entityControllers;
    }

    public static EntranceBottleneckBadgeUIController CreateNotificationBadgeUIController(MapModel model, MapUIView mapView)
    {
        // The UI view's lazy badge reference is passed through unresolved, so the badge controller
        // decides when that view is created.
        return new EntranceBottleneckBadgeUIController(model.Entrance, mapView.EntranceBottleneckBadge);
    }
    
    public static List<CalendarWorldNotificationController> CreateCalendarNotificationController(CalendarModel calendarModel, MapView mapView, ITutorialStepStateProvider tutorialStepState)
    {
        var result = new List<CalendarWorldNotificationController>(mapView.Attractions.Length);
        // The prefab is loaded once by resource name and shared by all the notification
        // controllers built below.
        var viewPrefab = UnityEngine.Resources.Load<CalendarWorldNotificationView>("CalendarWorldNotification");
        
        foreach (MapAttractionView entity in mapView.Attractions)
        {
            MapAttractionView attractionView = mapView.Attractions.FirstOrDefault(x => x.WorkstationId == entity.WorkstationId);
            // Each controller gets its own Lazy wrapper, so a notification view is instantiated
            // from the prefab only when that controller first reads Value.
            var component = new CalendarWorldNotificationController(mapView.MapId, calendarModel, new Lazy<CalendarWorldNotificationView>(() =>
            {
                return UnityEngine.Object.Instantiate(viewPrefab);
            }), attractionView, tutorialStepState);
            result.Add(component);
        }

        return result;
    }
}
