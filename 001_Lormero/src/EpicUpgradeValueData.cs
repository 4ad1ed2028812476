/*
 * One row of an epic upgrade's table: the level it applies to, its hard currency cost and its
 * bonus value.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class EpicUpgradeValueData
{
    [JsonProperty] public readonly int Level;
    [JsonProperty] public readonly int Cost;
    [JsonProperty] public readonly float Value;

    public EpicUpgradeValueData(int level, int cost, float value)
    {
        Level = level;
        Cost = cost;
        Value = value;
    }
}
