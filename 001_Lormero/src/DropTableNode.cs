/*
 * Plain JSON records for weighted drop-table rows and prize-draw settings. Their readonly fields
 * are filled by Json.NET on load, or by the PrizeDrawSettings constructor, and stay fixed
 * afterward.
 */
using Newtonsoft.Json;

using UnityEngine;

[JsonObject(MemberSerialization.OptIn)]
public class DropTableNode
{
    [JsonProperty]
    public readonly string ResultItemType;

    [JsonProperty]
    public readonly string ResultItem;

    [JsonProperty]
    public readonly float Weight;
}

[JsonObject(MemberSerialization.OptIn)]
public class PrizeDrawSettings
{
    [JsonProperty]
    public readonly string DropTableId;

    [JsonProperty]
    public readonly int MinVariety;

    [JsonProperty]
    public readonly int MaxVariety;

    public PrizeDrawSettings(string dropTableId, int minVariety, int maxVariety)
    {
        DropTableId = dropTableId;
        MinVariety = minVariety;
        MaxVariety = maxVariety;
    }
}
