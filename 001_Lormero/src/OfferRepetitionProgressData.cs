/*
 * Saved per-popup-type counters of repetitions and interactions; only these two dictionaries are
 * serialized by Newtonsoft.Json.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class OfferRepetitionProgressData
{
    [JsonProperty]
    public readonly Dictionary<PopupType, int> Repetitions = new Dictionary<PopupType, int>(4);

    [JsonProperty]
    public readonly Dictionary<PopupType, int> Interactions = new Dictionary<PopupType, int>(4);

    public OfferRepetitionProgressData() { }
    
    [JsonConstructor]
    public OfferRepetitionProgressData(Dictionary<PopupType, int> repetitions, Dictionary<PopupType, int> interactions)
    {
        Repetitions = repetitions;
        // Save data without interactions gets an empty dictionary, while repetitions are taken as
        // given.
        Interactions = interactions ?? new Dictionary<PopupType, int>(4);
    }
}
