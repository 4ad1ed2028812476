/*
 * Holds the four saved boost lists, one for each boost kind, and serializes them through their
 * fields.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.Fields)]
public class TimedBoostManagerData
{
    [JsonProperty]
    public readonly List<TimedBoostActivation> ActiveIncomeBoosts;
    [JsonProperty]
    public readonly List<TimedBoostActivation> ActiveGuestRateBoosts;
    [JsonProperty]
    public readonly List<TimedBoostActivation> ActiveRoundTimeBoosts;
    [JsonProperty]
    public readonly List<TimedBoostActivation> ActiveGuestMovespeedBoosts;
    
    /// <summary>
    /// Fresh state, in which all four lists start empty.
    /// </summary>
    public TimedBoostManagerData()
    {
        ActiveIncomeBoosts = new List<TimedBoostActivation>();
        ActiveGuestRateBoosts = new List<TimedBoostActivation>();
        ActiveRoundTimeBoosts = new List<TimedBoostActivation>();
        ActiveGuestMovespeedBoosts = new List<TimedBoostActivation>();
    }
    
    /// <summary>
    /// Newtonsoft.Json uses this constructor when reading, matching parameter names to the JSON
    /// field names.
    /// </summary>
    [JsonConstructor]
    public TimedBoostManagerData(
        List<TimedBoostActivation> activeIncomeBoosts,
        List<TimedBoostActivation> activeGuestRateBoosts,
        List<TimedBoostActivation> activeRoundTimeBoosts,
        List<TimedBoostActivation> activeGuestMovespeedBoosts)
    {
        ActiveIncomeBoosts = activeIncomeBoosts;
        ActiveGuestRateBoosts = activeGuestRateBoosts;
        ActiveRoundTimeBoosts = activeRoundTimeBoosts;
        // Only the move-speed list falls back to a new empty list when absent or null; the other
        // three lists are stored exactly as passed.
        ActiveGuestMovespeedBoosts = activeGuestMovespeedBoosts ?? new List<TimedBoostActivation>();
    }
}
