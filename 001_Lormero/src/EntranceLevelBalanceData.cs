/*
 * Holds one upgrade row for an entrance, keyed by Level, and pairs each stat with its price:
 * QueueSize with QueueCost, and LoopTime with LoopTimeCost. The fields are readonly and are set
 * only by the constructor, which Json.NET calls when it reads the row.
 */
using System;
using Newtonsoft.Json;
using Lormero;

[JsonObject(MemberSerialization.OptIn)]
[Serializable]
public class EntranceLevelBalanceData
{
    [JsonProperty("level")]
    public readonly int Level;

    [JsonProperty("queueSize")]
    public readonly int QueueSize;
    
    [JsonProperty("queueCost")]
    public readonly Number QueueCost;

    [JsonProperty("loopTime")]
    public readonly float LoopTime;

    [JsonProperty("loopTimeCost")]
    public readonly Number LoopTimeCost;

    public EntranceLevelBalanceData(int level, int queueSize, Number queueCost, float loopTime, Number loopTimeCost)
    {
        Level = level;
        QueueSize = queueSize;
        QueueCost = queueCost;
        LoopTime = loopTime;
        LoopTimeCost = loopTimeCost;
    }
}
