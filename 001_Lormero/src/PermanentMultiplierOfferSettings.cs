/*
 * Remote-config settings for the permanent multiplier offer. They hold one value read from
 * "scOffersDismissesToShow": how many soft currency offer dismissals make up one popup cycle.
 * OnUpdate discards handlers.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class PermanentMultiplierOfferSettings : IPermanentMultiplierOfferSettings, IEquatable<PermanentMultiplierOfferSettings>
{
    public event Action OnUpdate
    {
        add {}
        remove {}
    }

    [JsonProperty("scOffersDismissesToShow")]
    public int SoftCurrencyOfferDismissToShow { get; }

    public PermanentMultiplierOfferSettings(int softCurrencyOfferDismissToShow)
    {
        SoftCurrencyOfferDismissToShow = softCurrencyOfferDismissToShow;
    }

    public bool Equals(PermanentMultiplierOfferSettings other)
    {
        if (other == null)
            return false;

        // Equality compares only this count.
        return SoftCurrencyOfferDismissToShow == other.SoftCurrencyOfferDismissToShow;
    }
}
