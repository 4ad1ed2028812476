/*
 * Holds the IAP list deserialized from the JSON "values" property. Equality compares the entries
 * in order. OnUpdate accepts and drops handlers, so subscribers are never called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class IAPSettings : IIAPSettings, IRemoteConfigurable<IAPSettings>, IEquatable<IAPSettings>
{
    [JsonProperty("values")]
    public readonly IAPData[] IAPs;

    IReadOnlyList<IAPData> IIAPSettings.IAPs => IAPs;

    public IAPSettings(IAPData[] IAPs)
    {
        this.IAPs = IAPs;
    }

    public bool Equals(IAPSettings other)
    {
        if (other is null)
        {
            return false;
        }

        // SequenceEqual throws if either IAPs array is null.
        return IAPs.SequenceEqual(other.IAPs);
    }

    public event Action OnUpdate
    {
        add { }
        remove { }
    }
}
