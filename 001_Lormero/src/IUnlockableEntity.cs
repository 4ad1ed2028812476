/// <summary>
/// Buildable workstation with its map id, the minimum prestige map and its locked state.
/// </summary>
public interface IUnlockableEntity : IIdentifiableWorkstation, IBuildableEntity {
    MapId MapId { get; }
    MapId MinimumPrestige { get; }
    bool IsEntityLocked { get; }
}
