/*
 * Holds the map's UI pieces. CreateMapUI sets up lazy creators for the entrance, attraction,
 * management center and city management views under this object. It does the same for the
 * bottleneck and notification badges under the persistent UI's upper badge container. The two
 * buttons are taken directly from the persistent UI. None of the lazy views exists until its Value
 * is read, and every property stays null until CreateMapUI runs.
 */
using System;
using UnityEngine;

public class MapUIView : MonoBehaviour
{
    public Lazy<MapEntranceUIView> Entrance { get; private set; }
    public Lazy<MapAttractionUIView> Attractions { get; private set; }
    public Lazy<ManagementCenterUIView> ManagementCenter { get; private set; }
    public Lazy<CityManagementUIView> CityManagement { get; private set; }
    public OpenCityManagementButton OpenAttractionButton { get; private set; }
    public OpenProductionMultiplierButton OpenProductionMultiplierButton { get; private set; }
    public Lazy<ManagementCenterNotificationBadgeUIView> ManagementCenterNotificationBadge { get; private set; }
    public Lazy<EntranceBottleneckBadgeUIView> EntranceBottleneckBadge { get; private set; }

    public void CreateMapUI()
    {
        Entrance = MapEntityViewFactory.LazyCreateEntranceUI(transform);
        Attractions = MapEntityViewFactory.LazyCreateAttractionUIs(transform);
        ManagementCenter = ManagementCenterViewFactory.LazyCreateUIView(transform);
        CityManagement = ManagementCenterViewFactory.LazyCreateCityManagementUIView(transform);
        // Badges are parented to the persistent UI rather than to this view.
        EntranceBottleneckBadge = MapEntityViewFactory.LazyEntranceBottleneckBadgeUIView(GameSession.Current.UIManager.PersistentUI.UpperBadgeContainer);
        ManagementCenterNotificationBadge = ManagementCenterViewFactory.LazyNotificationBadgeUIView(GameSession.Current.UIManager.PersistentUI.UpperBadgeContainer);
        OpenAttractionButton = GameSession.Current.UIManager.PersistentUI.OpenCityManagementButton;
        OpenProductionMultiplierButton = GameSession.Current.UIManager.PersistentUI.OpenProductionMultiplierButton;
    }
}
