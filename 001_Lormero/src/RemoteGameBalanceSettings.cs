using System;
using Lormero.RemoteConfig;

/// <summary>
/// The balance from remote config. Its shipped default is the balance file, read by Load through
/// GameBalanceReader, which blocks on the main thread: Load must run off it.
/// </summary>
public class RemoteGameBalanceSettings : IGameBalanceSettings
{
    public static RemoteGameBalanceSettings Instance { get; } = new RemoteGameBalanceSettings();

    public event Action OnUpdate;

    public GameBalanceData GameBalanceData => this.balance.Value;

    private RemoteValue<GameBalanceData> balance;

    public void Load()
    {
        this.balance = new RemoteValue<GameBalanceData>(nameof(GameBalanceData), new GameBalanceReader(new ResourcesLoader()).ReadGameBalanceData());
        this.balance.OnValueChange += () => OnUpdate?.Invoke();
    }
}
