/// <summary>
/// Local boost handler that can also activate workstation boosts and report whether any of them is
/// active.
/// </summary>
public interface IWorkstationTimedBoostHandler : ILocalTimedBoostHandler {
    bool AnyWorkstationBoostActive { get; }

    bool ActivateWorkstationBoost(string id, float multiplier, float duration);
}
