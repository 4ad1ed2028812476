/// <summary>
/// Holds the given epic-upgrade modifiers and the income, guest-rate and round-time providers read
/// from the timed boost manager once at construction, so later changes to the manager's properties
/// are not picked up.
/// </summary>
public class MapModifiers : IMapModifiers
{
	public IEpicUpgradeModifiers EpicUpgradeModifiers { get; }
	public IWorkstationTimedBoostProvider IncomeBoost { get; }
	public ITimedBoostProvider GuestRateBoost { get; }
	public IWorkstationTimedBoostProvider RoundTimeBoost { get; }

	public MapModifiers(IEpicUpgradeModifiers epicUpgradesModifiers, ITimedBoostManager timedBoostManager)
	{
		this.EpicUpgradeModifiers = epicUpgradesModifiers;

		this.IncomeBoost = timedBoostManager.IncomeBoost;
		this.GuestRateBoost = timedBoostManager.GuestRateBoost;
		this.RoundTimeBoost = timedBoostManager.RoundTimeBoost;
	}
}
