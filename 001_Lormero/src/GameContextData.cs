/*
 * Saved state of one map: its id, entrance, one attraction record per workstation, idle reward,
 * analytics and epic upgrades. New games use the workstation-list constructor and loads use the
 * JsonConstructor. The remaining methods change the map id, reset or replace the entrance, and add
 * attraction records in place.
 */
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using UnityEngine;

using Debug = UnityEngine.Debug;

[JsonObject(MemberSerialization.OptIn)]
public class GameContextData
{
    [JsonProperty]
    public MapId Id { get; private set; }

    [JsonProperty]
    public MapEntranceData Entrance { get; private set; }

    [JsonProperty]
    public readonly List<MapAttractionData> Attractions;

    [JsonProperty]
    public readonly IdleRewardData IdleReward;

    [JsonProperty]
    public readonly GameContextAnalyticsData AnalyticsData;

    [JsonProperty]
    public readonly EpicUpgradeProgressData EpicUpgrades;

    public GameContextData(MapId id, IReadOnlyList<WorkstationId> workstationIds)
    {
        Id = id;
        IdleReward = new IdleRewardData();
        Entrance = new MapEntranceData();

        Attractions = workstationIds.Select(x => new MapAttractionData(x)).ToList();
        AnalyticsData = new GameContextAnalyticsData();
        EpicUpgrades = new EpicUpgradeProgressData();
    }

    [JsonConstructor]
    public GameContextData(MapId id, MapEntranceData entrance, List<MapAttractionData> attractions, IdleRewardData idleReward, GameContextAnalyticsData analyticsData, EpicUpgradeProgressData epicUpgrades)
    {
        Id = id;
        Entrance = entrance;
        Attractions = attractions;
        IdleReward = idleReward;

        // Analytics and epic upgrades fall back to fresh defaults when the JSON holds null or
        // omits them. Entrance, attractions and idle reward are taken as given.
        AnalyticsData = analyticsData;

        if (AnalyticsData == null)
        {
            AnalyticsData = new GameContextAnalyticsData();
        }

        EpicUpgrades = epicUpgrades;

        if (EpicUpgrades == null)
        {
            EpicUpgrades = new EpicUpgradeProgressData();
        }
    }

    /// <summary>
    /// Moves the context to a new map id and resets the entrance and every attraction. Idle reward,
    /// analytics and epic upgrades are kept as they are.
    /// </summary>
    public void ApplyPrestige(MapId id)
    {
        Id = id;
        Entrance.ResetToDefault();
        foreach (var attraction in Attractions) attraction.ResetToDefault();
    }

    public void OverrideMapId(MapId id)
    {
        // Logs an exception without throwing, so the override is reported but still applied.
        Debug.LogException(new System.Exception($"Overriding current MapId. Current: {Id} New: {id}"));
        Id = id;
    }

    public void OverrideEntrance(MapEntranceData entrance)
    {
        Entrance = entrance;
    }

    /// <summary>
    /// Only adds: records for ids no longer listed are kept. A repeated id is added once, because
    /// Exists sees the earlier addition.
    /// </summary>
    public void UpdateWorkstations(IReadOnlyList<WorkstationId> workstationIds)
    {
        foreach (var id in workstationIds)
            if (!Attractions.Exists(x => x.Id == id))
            {
                Attractions.Add(new MapAttractionData(id));
            }
    }
}
