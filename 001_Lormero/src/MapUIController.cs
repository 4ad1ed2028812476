/*
 * Builds and owns the map's UI controllers, all created from the same models and MapUIView through
 * factories. These are the management center, city management, entrance and attraction panels, two
 * notification badges, and the button that opens city management. The four panels are public for
 * other code to reach. Dispose disposes all seven.
 */
using System;

public class MapUIController : IDisposable
{
    public readonly CityManagementUIController CityManagement;
    public readonly ManagementCenterUIController ManagementCenter;
    public readonly MapEntranceUIController Entrance;
    public readonly MapAttractionUIController Attraction;
    
    private readonly OpenCityManagementButtonUIController openCityManagementButton;
    private readonly ManagementCenterNotificationBadgeUIController managementCenterBadge;
    private readonly EntranceBottleneckBadgeUIController entranceBottleneckBadge;
    
    public MapUIController(IEpicUpgradeManagerModel epicUpgrades, MapModel model, ManagementCenterModel managementCenterModel, WalletsManager walletsManager, MapUIView view)
    {
        ManagementCenter = ManagementCenterControllerFactory.CreateUIController(managementCenterModel, walletsManager, view);
        CityManagement = ManagementCenterControllerFactory.CreateCityManagementUIController(managementCenterModel, walletsManager, view);
        // Badge for the management center notification.
        managementCenterBadge = ManagementCenterControllerFactory.CreateNotificationBadgeUIController(managementCenterModel, view);
        
        Entrance = MapEntityControllerFactory.CreateMapEntranceUIController(epicUpgrades, model, walletsManager, view);
        Attraction = MapEntityControllerFactory.CreateMapAttractionUIController(epicUpgrades, model, walletsManager, view);
        
        // Badge for the entrance bottleneck notification.
        entranceBottleneckBadge = MapEntityControllerFactory.CreateNotificationBadgeUIController(model, view);
        
        // The city management button is bound to the view's OpenAttractionButton.
        openCityManagementButton = new OpenCityManagementButtonUIController(managementCenterModel, view.OpenAttractionButton);
    }

    public void Dispose()
    {
        ManagementCenter.Dispose();
        CityManagement.Dispose();
        managementCenterBadge.Dispose();
        Entrance.Dispose();
        entranceBottleneckBadge.Dispose();
        Attraction.Dispose();
        openCityManagementButton.Dispose();
    }
}
