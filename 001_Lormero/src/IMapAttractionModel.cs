/// <summary>
/// Attraction on a map that merges the unlockable, buildable, upgradeable, income-generating and
/// interactable contracts. It adds guest interaction, round runner and score managers, a round
/// duration and a bonus level reward.
/// </summary>
public interface IMapAttractionModel : IUnlockableEntity, IIdentifiableWorkstation, IBuildableEntity, IUpgradeableAttraction,
    IIncomeGenerator, IMapEntity, IInteractableEntity, IDisposableEvent {
    IGuestInteractable GuestInteractionManager { get; }
    IRoundRunner RoundRunner { get; }
    IScoreable ScoreManager { get; }
    bool IsEntityAvailable { get; }
    float RoundDuration { get; }
    int BonusLevelHardCurrencyReward { get; }

    void OnPrestigeApplied();
}
