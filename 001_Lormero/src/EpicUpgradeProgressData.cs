/*
 * Saves how many levels of each epic upgrade have been bought, keyed by upgrade Id. New progress
 * starts with an empty dictionary.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class EpicUpgradeProgressData
{
    [JsonProperty] public readonly Dictionary<int, int> Upgrades;

    public EpicUpgradeProgressData()
    {
        Upgrades = new Dictionary<int, int>();
    }

    [JsonConstructor]
    public EpicUpgradeProgressData(Dictionary<int, int> upgrades)
    {
        Upgrades = upgrades;
    }
}
