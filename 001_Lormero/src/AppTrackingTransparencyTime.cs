/// <summary>
/// When to configure the app tracking transparency permissions.
/// </summary>
public enum AppTrackingTransparencyTime
{
    /// <summary>
    /// Never ask for app tracking transparency permissions.
    /// Use this when the app does not serve any ads, or doesn't need app tracking transparency to operate.
    /// </summary>
    Never,
    /// <summary>
    /// Ask for the permissions when the player starts the game.
    /// </summary>
    GameStart
}
