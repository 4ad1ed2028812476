/// <summary>
/// Builds four boost providers from the saved data. Income and round time get workstation-aware
/// providers, while guest rate and guest move speed get map-level ones. Each provider is handed its
/// own data list and the same coroutine runner, so each runs its own expiry sweep and edits that
/// list in place.
/// </summary>
public class TimedBoostManager : ITimedBoostManager
{
    public IWorkstationTimedBoostProvider IncomeBoost { get; private set; }
    public ITimedBoostProvider GuestRateBoost { get; private set; }
    public IWorkstationTimedBoostProvider RoundTimeBoost { get; private set; }
    public ITimedBoostProvider GuestMoveSpeedBoosts { get; private set; }

    public TimedBoostManager(TimedBoostManagerData data, ICoroutineRunner coroutineRunner)
    {
        IncomeBoost = new WorkstationTimedBoostProvider(data.ActiveIncomeBoosts, coroutineRunner);
        GuestRateBoost = new LocalTimedBoostProvider(data.ActiveGuestRateBoosts, coroutineRunner);
        RoundTimeBoost = new WorkstationTimedBoostProvider(data.ActiveRoundTimeBoosts, coroutineRunner);
        GuestMoveSpeedBoosts = new LocalTimedBoostProvider(data.ActiveGuestMovespeedBoosts, coroutineRunner);
    }
}
