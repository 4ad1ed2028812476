/*
 * Saved daily reward state: when the reward was last claimed and the current streak.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class DailyRewardData
{
    [JsonProperty] public DateTime LastRewardTime;
    [JsonProperty] public int Streak;

    public DailyRewardData()
    {
        // MinValue marks a reward that was never claimed, which makes it available at once.
        LastRewardTime = DateTime.MinValue;
        Streak = 0;
    }

    [JsonConstructor]
    public DailyRewardData(DateTime lastRewardTime, int streak)
    {
        LastRewardTime = lastRewardTime;
        Streak = streak;
    }
}
