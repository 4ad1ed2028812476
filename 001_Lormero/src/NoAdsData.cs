/*
 * Saved flag that records whether the first no-ads popup has been shown; a new instance starts
 * false.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class NoAdsData
{
    [JsonProperty] public bool FirstPopupSeen;

    public NoAdsData()
    {
    }

    [JsonConstructor]
    public NoAdsData(bool firstPopupSeen)
    {
        FirstPopupSeen = firstPopupSeen;
    }
}
