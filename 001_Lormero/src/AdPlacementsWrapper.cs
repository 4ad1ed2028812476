/*
 * Gives access to the ad placements manager of whichever game context is current. After each
 * context change, it raises OnAdPlacementsChange once the new context reports that it is
 * initialized, using a handler that unsubscribes itself.
 */
using System;

public class AdPlacementsWrapper : IAdPlacementsWrapper
{
    public event Action OnAdPlacementsChange;

    public IAdPlacementsManager Current => GameContext.Current.AdPlacementsManager;

    public AdPlacementsWrapper()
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
        OnAdPlacementsChange?.Invoke();
    }
}
