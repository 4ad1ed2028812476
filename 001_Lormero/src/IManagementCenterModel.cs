/*
 * Model behind a map's management center. It reports which maps are current, available, unlocked
 * or locked, which attraction can be unlocked next, and how many attractions are built per map. It
 * raises events for interactions, new map availability, builds and map change requests. Unlocking
 * a map has separate PromptUnlockNewMap and ConfirmUnlockNewMap calls, matched by the
 * OnNewMapUnlockPrompt and OnNewMapUnlock events, and CanUnlockNewMap answers for a given map.
 */
using System;
using System.Collections.Generic;

public interface IManagementCenterModel : IMapEntity, IDisposable {
    event Action OnManagementCenterInteraction;
    event Action OnCityManagementInteraction;
    event Action<bool> OnNewMapAvailable;
    event Action<bool> OnUnlockableEntityAvailable;
    event PrestigeAppliedHandler OnNewMapUnlockPrompt;
    event PrestigeAppliedHandler OnNewMapUnlock;
    event EntityBuiltHandler OnEntityBuilt;
    event MapChangeRequestHandler OnMapChangeRequest;

    IReadOnlyList<IMapAttractionModel> UnlockableEntities { get; }
    IReadOnlyDictionary<MapId, IMapBalance> Maps { get; }
    MapId CurrentMap { get; }
    MapId HighestAvailableMap { get; }
    bool NewMapAvailable { get; }
    bool IsNextEntityAvailable { get; }
    int TotalAttractionsBuilt { get; }
    IMapAttractionModel NextEntityToUnlock { get; }

    void BuildEntity(WorkstationId id);
    void Interact();
    void OpenCityManagement();
    void PromptUnlockNewMap(MapId mapId);
    void EarnInitialCurrency();
    void ChangeMap(MapId id);
    void ConfirmUnlockNewMap(MapId mapId);
    bool IsCurrent(MapId map);
    bool IsAvailable(MapId map);
    bool IsUnlocked(MapId map);
    bool IsLocked(MapId map);
    bool CanUnlockNewMap(MapId mapId);
    int GetAttractionsBuilt(MapId id);
}
