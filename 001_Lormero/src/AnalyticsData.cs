/*
 * Holds player-wide counters and play-time figures saved as JSON. With opt-in serialization, only
 * members marked JsonProperty are stored, and ToString prints that same data as indented JSON.
 */
using System;

using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class AnalyticsData
{
    [JsonProperty]
    public long TotalTimePlayed { get; set; }

    [JsonProperty]
    public long SessionTimePlayed { get; set; }

    [JsonProperty]
    public DateTime LastTimePlayedUtc { get; set; }

    /// <summary>
    /// Defaults to the moment the object is built, stored in DateTime.ToBinary form; read it back
    /// with DateTime.FromBinary.
    /// </summary>
    [JsonProperty]
    public long FirstPlayTimeUtcBinary { get; set; } = DateTime.UtcNow.ToBinary();

    [JsonProperty]
    public int TotalAdsWatched { get; set; } = 0;

    [JsonProperty]
    public int TotalAdsDismissed { get; set; } = 0;

    [JsonProperty]
    public int ItemsBought { get; set; } = 0;

    [JsonProperty]
    public int IAPBought { get; set; } = 0;

    [JsonProperty]
    public int TimesRequestedReview { get; set; } = 0;

    [JsonProperty]
    public int IdleRewardInteractionCount { get; set; } = 0;

    [JsonProperty]
    public int SoftCurrencyOffersDismissed { get; set; } = 0;

    public override string ToString()
    {
        return JsonConvert.SerializeObject(this, Formatting.Indented);
    }
}
