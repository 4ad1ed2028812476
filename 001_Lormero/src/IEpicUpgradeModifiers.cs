/*
 * Epic upgrade income factors per map entrance or attraction, refreshable with an event.
 */
using System;

public interface IEpicUpgradeModifiers
{
    event Action OnRefresh;
    float GetEntranceIncome(MapId mapId);
    float GetAttractionIncome(MapId mapId, WorkstationId workstationId);
    void RefreshModifiers();
}
