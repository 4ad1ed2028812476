/*
 * Balance for one map: its cost, its general settings, its entrance and workstation balances, and
 * the number of attractions required in the previous city. Equals compares all six members so
 * GameBalanceData can compare map lists.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Lormero;

[JsonObject(MemberSerialization.OptIn)]
[Serializable]
public class MapBalanceData:IEquatable<MapBalanceData>
{
    [JsonProperty("mapId")]
    public readonly MapId Id;

    [JsonProperty("mapCost")]
    public readonly Number MapCost;

    [JsonProperty("generalSettings")]
    public readonly GeneralGameSettingsData GeneralSettings;

    [JsonProperty("entranceValues")]
    public readonly EntranceBalanceData EntranceBalance;
    
    [JsonProperty("baseValues")]
    public readonly WorkstationBalanceData[] WorkstationBalances;
    
    [JsonProperty("previousCityStadiumsRequirement")]
    public readonly int AttractionsToUnlock;

    public MapBalanceData(MapId mapId, Number mapCost, GeneralGameSettingsData generalSettings,
        EntranceBalanceData entranceBalance, WorkstationBalanceData[] workstationBalances, int attractionsToUnlock)
    {
        Id = mapId;
        MapCost = mapCost;
        GeneralSettings = generalSettings;
        EntranceBalance = entranceBalance;
        WorkstationBalances = workstationBalances;
        AttractionsToUnlock = attractionsToUnlock;
    }

    /// <summary>
    /// Id, MapCost and AttractionsToUnlock use their own Equals. GeneralSettings and
    /// EntranceBalance declare no Equals, so they match only when they are the same instances.
    /// Workstation arrays must match element by element, in order.
    /// </summary>
    public bool Equals(MapBalanceData other)
    {
        return Id.Equals(other.Id) && MapCost.Equals(other.MapCost) && GeneralSettings.Equals(other.GeneralSettings) &&
               EntranceBalance.Equals(other.EntranceBalance) && WorkstationBalances.SequenceEqual(other.WorkstationBalances) &&
               AttractionsToUnlock.Equals(other.AttractionsToUnlock);
    }
}
