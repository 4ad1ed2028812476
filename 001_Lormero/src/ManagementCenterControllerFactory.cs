/// <summary>
/// Builds the management center controllers for a map by pairing the shared model with the matching
/// parts of the map and map UI views. Audio and the camera come from GameSession.Current. The city
/// controller also takes the management center view of GameContext.Current's active map, not of any
/// map view passed in.
/// </summary>
public static class ManagementCenterControllerFactory
{
	public static ManagementCenterController CreateController(ManagementCenterModel model, MapView mapView)
	{
		return new ManagementCenterController(model, mapView.ManagementCenter);
	}

	public static ManagementCenterUIController CreateUIController(ManagementCenterModel model, IWalletsProvider wallet, MapUIView mapView)
	{
		return new ManagementCenterUIController(model, wallet, mapView.ManagementCenter, GameSession.Current.AudioModel.SFX, GameSession.Current.CameraManager.ActiveCamera);
	}

	public static CityManagementUIController CreateCityManagementUIController(ManagementCenterModel model, WalletsManager wallets, MapUIView mapView)
	{
		return new CityManagementUIController(model, wallets, mapView.CityManagement, GameContext.Current.MapManager.ActiveMapView.ManagementCenter, GameSession.Current.AudioModel.SFX, GameSession.Current.CameraManager.ActiveCamera);
	}

	public static ManagementCenterNotificationBadgeUIController CreateNotificationBadgeUIController(ManagementCenterModel model, MapUIView mapView)
	{
		return new ManagementCenterNotificationBadgeUIController(model, mapView.ManagementCenterNotificationBadge);
	}
}
