/// <summary>
/// Static entry point that builds a MapUIController, passing every argument straight to its
/// constructor.
/// </summary>
public static class MapControllerFactory
{
    public static MapUIController CreateMapUIController(IEpicUpgradeManagerModel epicUpgrades, MapModel model, ManagementCenterModel managementCenterModel, WalletsManager wallet, MapUIView view)
    {
        return new MapUIController(epicUpgrades, model, managementCenterModel, wallet, view);
    }
}
