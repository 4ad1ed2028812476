/*
 * Describes one epic upgrade as read from JSON: the map and workstation it belongs to and its
 * table of cost and value per level. Id is the key used for saved progress and for purchases.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class EpicUpgradeData
{
    [JsonProperty] public readonly int Id;
    [JsonProperty] public readonly int UpgradeId;
    [JsonProperty("cityId")] public readonly MapId MapId;
    [JsonProperty] public readonly WorkstationId WorkstationId;
    [JsonProperty("upgradeValue")] public readonly EpicUpgradeValueData[] UpgradeValues;

    public EpicUpgradeData(int id, int upgradeId, MapId mapId, WorkstationId workstationId, EpicUpgradeValueData[] upgradeValues)
    {
        Id = id;
        MapId = mapId;
        WorkstationId = workstationId;
        UpgradeValues = upgradeValues;
        UpgradeId = upgradeId;
    }
}
