/// <summary>
/// The boost types shared across maps.
/// </summary>
public interface ITimedBoostManager {
    IWorkstationTimedBoostProvider IncomeBoost { get; }
    ITimedBoostProvider GuestRateBoost { get; }
    IWorkstationTimedBoostProvider RoundTimeBoost { get; }
    ITimedBoostProvider GuestMoveSpeedBoosts { get; }
}
