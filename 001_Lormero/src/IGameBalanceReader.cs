/// <summary>
/// Reads game balance data.
/// </summary>
public interface IGameBalanceReader
{
    GameBalanceData ReadGameBalanceData();
}
