/*
 * One upgrade row of a workstation's balance read from JSON: the queue size and capacity for a
 * level with their upgrade costs. Rows with zero queue size or capacity are left out when models
 * count max queue or capacity levels.
 */
using Newtonsoft.Json;
using Lormero;

[JsonObject(MemberSerialization.OptIn)]
public class WorkstationLevelBalanceData
{
    [JsonProperty("level")]
    public readonly int Level;

    [JsonProperty("queueSize")]
    public readonly int QueueSize;

    [JsonProperty("queueCost")]
    public readonly Number QueueCost;

    [JsonProperty("capacityCount")]
    public readonly int CapacityCount;

    [JsonProperty("capacityCost")]
    public readonly Number CapacityCost;

    public WorkstationLevelBalanceData(int level, int queueSize, Number queueCost, int capacityCount, Number capacityCost)
    {
        Level = level;
        QueueSize = queueSize;
        QueueCost = queueCost;
        CapacityCount = capacityCount;
        CapacityCost = capacityCost;
    }
}
