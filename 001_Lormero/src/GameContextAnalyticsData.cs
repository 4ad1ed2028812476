/*
 * Per-map upgrade counters saved as JSON. New contexts use the empty constructor, while Json.NET
 * uses the JsonConstructor, matching parameters to keys by name and passing 0 for any key the JSON
 * lacks.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class GameContextAnalyticsData
{
    [JsonProperty]
    public int StadiumUpgradeCount { get; set; } = 0;

    [JsonProperty]
    public int QueueUpgradeCount { get; set; } = 0;

    [JsonProperty]
    public int CapacityUpgradeCount { get; set; } = 0;

    public GameContextAnalyticsData() { }

    [JsonConstructor]
    public GameContextAnalyticsData(int stadiumUpgradeCount, int queueUpgradeCount, int capacityUpgradeCount)
    {
        StadiumUpgradeCount = stadiumUpgradeCount;
        QueueUpgradeCount = queueUpgradeCount;
        CapacityUpgradeCount = capacityUpgradeCount;
    }
}
