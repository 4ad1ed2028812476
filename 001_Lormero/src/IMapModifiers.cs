/// <summary>
/// Groups the epic-upgrade modifiers with the income, guest-rate and round-time boost providers
/// that a map reads.
/// </summary>
public interface IMapModifiers
{
	IEpicUpgradeModifiers EpicUpgradeModifiers { get; }
	IWorkstationTimedBoostProvider IncomeBoost { get; }
	ITimedBoostProvider GuestRateBoost { get; }
	IWorkstationTimedBoostProvider RoundTimeBoost { get; }
}
