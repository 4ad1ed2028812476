/*
 * Remote-config settings holding an ordered array of offer repetition entries read from
 * "offerRepetitionSettings". The OnUpdate accessors discard handlers, so subscribers are never
 * notified.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class OfferRepetitionSettings : IOfferRepetitionSettings, IRemoteConfigurable<OfferRepetitionSettings>, IEquatable<OfferRepetitionSettings>
{

    public event Action OnUpdate
    {
        add {}
        remove {}
    }

    [JsonProperty("offerRepetitionSettings")]
    public OfferRepetitionData[] OfferRepetitions { get; }

    public OfferRepetitionSettings(OfferRepetitionData[] offerRepetitions)
    {
        OfferRepetitions = offerRepetitions;
    }

    public bool Equals(OfferRepetitionSettings other)
    {
        if (other == null)
            return false;

        // Equal only when both arrays hold equal entries in the same order.
        return OfferRepetitions.SequenceEqual(other.OfferRepetitions);
    }
}
