/// <summary>
/// Per-map modifiers, made up of epic upgrade modifiers plus guest rate, income and round time
/// boost providers.
/// </summary>
public interface IMapModifiers {
    IEpicUpgradeModifiers EpicUpgradeModifiers { get; }
    ITimedBoostProvider GuestRateBoost { get; }
    IWorkstationTimedBoostProvider IncomeBoost { get; }
    IWorkstationTimedBoostProvider RoundTimeBoost { get; }
}
