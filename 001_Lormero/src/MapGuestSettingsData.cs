/*
 * Guest settings for a map: the highest interest score, the range of the guest rate, and the guest
 * cap.
 */
using System;
using Newtonsoft.Json;
using Lormero;

[JsonObject(MemberSerialization.OptIn)]
[Serializable]
public class MapGuestSettingsData
{
    [JsonProperty("interestScoreMax")]
    public readonly int MaxScore;
    
    [JsonProperty("guestsRateMin")]
    public readonly int GuestRateMin;

    [JsonProperty("guestsRateMax")]
    public readonly int GuestRateMax;

    /// <summary>
    /// No name is given here, so this reads the JSON key "MaxGuests", unlike the renamed keys
    /// above.
    /// </summary>
    [JsonProperty]
    public readonly int MaxGuests;

    public MapGuestSettingsData(int maxScore, int guestRateMin, int guestRateMax, int maxGuests)
    {
        MaxScore = maxScore;
        GuestRateMin = guestRateMin;
        GuestRateMax = guestRateMax;
        MaxGuests = maxGuests;
    }
}
