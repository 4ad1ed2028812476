using System.Collections.Generic;
using Newtonsoft.Json;

public class QuestProgressData
{
    /// <summary>
    /// Ids of the quests whose reward has been claimed.
    /// </summary>
    [JsonProperty]
    public readonly HashSet<int> CompletedQuestIds;

    public QuestProgressData()
    {
        CompletedQuestIds = new HashSet<int>();
    }

    [JsonConstructor]
    public QuestProgressData(HashSet<int> completedQuestIds)
    {
        CompletedQuestIds = completedQuestIds ?? new HashSet<int>();
    }
}
