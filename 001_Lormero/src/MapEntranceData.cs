/*
 * Persisted round-time and queue levels of a map entrance. New instances start both at 1, while
 * JSON loading uses the constructor that takes saved values.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class MapEntranceData
{
    [JsonProperty]
    public int RoundTimeLevel { get; set; }
    [JsonProperty]
    public int QueueLevel { get; set; }

    public MapEntranceData()
    {
        ResetToDefault();
    }

    [JsonConstructor]
    public MapEntranceData(int roundTimeLevel, int queueLevel)
    {
        RoundTimeLevel = roundTimeLevel;
        QueueLevel = queueLevel; 
    }

    public void ResetToDefault()
    {
        RoundTimeLevel = 1;
        QueueLevel = 1;
    }
}
