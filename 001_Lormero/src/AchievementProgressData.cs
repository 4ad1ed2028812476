/*
 * Saved set of completed achievement ids. The parameterless constructor starts empty; the JSON
 * constructor keeps the given set itself.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class AchievementProgressData
{
    [JsonProperty]
    public readonly HashSet<int> CompletedAchievementIds;

    public AchievementProgressData()
    {
        CompletedAchievementIds = new HashSet<int>();
    }

    [JsonConstructor]
    public AchievementProgressData(HashSet<int> completedAchievementIds)
    {
        CompletedAchievementIds = completedAchievementIds;
    }
}
