/// <summary>
/// Builds the player's runtime state from saved PlayerData: karma, a WalletsManager over that data,
/// an inventory model and the stored IAP data.
/// </summary>
public class Player
{
    public readonly InventoryModel Inventory;
    public readonly WalletsManager WalletsManager;

    public int Karma { get; set; }
    public UserIAPData IAPData { get; private set; }

    public Player(PlayerData data, AnalyticsData analyticsModel)
    {
        Karma = data.Karma;
        WalletsManager = new WalletsManager(data);
        Inventory = new InventoryModel(data.Inventory);

        IAPData = data.IAPData;
    }
}
