/*
 * Describes an entrance's balance: the ticket production time, read from
 * "ticketPriceProductionSeconds", plus one EntranceLevelBalanceData row per upgrade, read from
 * "upgrades".
 */
using System;
using Newtonsoft.Json;
using Lormero;

[JsonObject(MemberSerialization.OptIn)]
[Serializable]
public class EntranceBalanceData
{
    [JsonProperty("ticketPriceProductionSeconds")]
    public readonly float Production;
    
    [JsonProperty("upgrades")]
    public readonly EntranceLevelBalanceData[] LevelBalances;

    public EntranceBalanceData(float production, EntranceLevelBalanceData[] levelBalances)
    {
        Production = production;
        LevelBalances = levelBalances;
    }
}
