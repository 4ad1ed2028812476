/*
 * Extends the timed boost provider with boosts scoped to a workstation on a map. It adds
 * activation, the total multiplier, the minimum duration left, and two separate checks, one for
 * any boost and one for workstation boosts, for each map and workstation pair.
 */
using System;

public interface IWorkstationTimedBoostProvider : ITimedBoostProvider {
    bool ActivateWorkstationBoost(string id, float multiplier, float duration, MapId mapId, WorkstationId workstationId);

    TimeSpan GetMinimumDurationLeft(MapId mapId, WorkstationId workstationId);

    float GetTotalMultiplier(MapId mapId, WorkstationId workstationId);

    bool IsAnyBoostActive(MapId map, WorkstationId id);

    bool IsAnyWorkstationBoostActive(MapId map, WorkstationId id);
}
