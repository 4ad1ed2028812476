/*
 * Counts rewards granted per ad source, stored in a private serialized dictionary. A source with
 * no entry reads as 0. IncreaseRewardedCount creates the entry on first use, so two calls with the
 * default amount on an empty record give 1, then 2.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class AdPlacementsData
{
    [JsonProperty]
    private readonly Dictionary<AdSource, int> RewardedCount;

    public AdPlacementsData()
    {
        RewardedCount = new Dictionary<AdSource, int>(4);
    }

    public AdPlacementsData(Dictionary<AdSource, int> rewardCount)
    {
        RewardedCount = rewardCount;
    }

    public int GetRewardedCount(AdSource source)
    {
        if (RewardedCount.TryGetValue(source, out int value))
        {
            return value;
        }
        return 0;
    }

    public void IncreaseRewardedCount(AdSource source, int amount = 1)
    {
        if (RewardedCount.ContainsKey(source))
        {
            RewardedCount[source] += amount;
        }
        else
        {
            RewardedCount.Add(source, amount);
        }
    }
}
