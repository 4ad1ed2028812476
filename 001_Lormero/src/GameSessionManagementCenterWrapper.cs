/*
 * Exposes the current map's management center and raises OnManagementCenterChange after a game
 * context change, but only once the new context has finished initializing; Current is looked up
 * through GameContext on every read.
 */
using System;

public class GameSessionManagementCenterWrapper : IManagementCenterWrapper
{
    public event Action OnManagementCenterChange;
    public IManagementCenterModel Current => GameContext.Current.MapManager.ManagementCenter;

    public GameSessionManagementCenterWrapper()
    {
        GameSession.Current.OnGameContextChange += HandleGameContextChange;
    }

    private void HandleGameContextChange()
    {
        GameContext.OnGameContextInitialized += HandleGameContextInitialization;
    }

    private void HandleGameContextInitialization()
    {
        GameContext.OnGameContextInitialized -= HandleGameContextInitialization;
        OnManagementCenterChange?.Invoke();
    }
}
