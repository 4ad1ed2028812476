/*
 * Serializable badge settings that hold a display duration, which is fixed at construction.
 * OnUpdate accepts and ignores subscribers, and equality compares only the duration.
 */
using Newtonsoft.Json;
using System;

[JsonObject(MemberSerialization.OptIn)]
public class OfferBadgeSettings : IOfferBadgeSettings, IEquatable<OfferBadgeSettings>
{
    public event Action OnUpdate { add { } remove { } }

    [JsonProperty]
    public float DisplayDuration { get; }

    public OfferBadgeSettings(float displayDuration)
    {
        DisplayDuration = displayDuration;
    }

    public bool Equals(OfferBadgeSettings other)
    {
        return other is not null && DisplayDuration == other.DisplayDuration;
    }
}
