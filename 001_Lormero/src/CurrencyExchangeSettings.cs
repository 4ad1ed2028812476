/*
 * Holds the remote-configured list of currency exchange options, read from the JSON key
 * currencyExchanges; only members marked JsonProperty are serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class CurrencyExchangeSettings : ICurrencyExchangeSettings, IRemoteConfigurable<CurrencyExchangeSettings>,
    IEquatable<CurrencyExchangeSettings>
{
    public event Action OnUpdate
    {
        // The empty accessors store no handlers, so this class never calls subscribers to
        // OnUpdate.
        add { }
        remove { }
    }

    [JsonProperty("currencyExchanges")] public CurrencyExchangeData[] ExchangeOptions;

    IReadOnlyList<CurrencyExchangeData> ICurrencyExchangeSettings.ExchangeOptions => ExchangeOptions;

    public CurrencyExchangeSettings(CurrencyExchangeData[] exchangeOptions)
    {
        ExchangeOptions = exchangeOptions;
    }

    public bool Equals(CurrencyExchangeSettings other)
    {
        // SequenceEqual throws if either array is null.
        return other != null && other.ExchangeOptions.SequenceEqual(ExchangeOptions);
    }
}
