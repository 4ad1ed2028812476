/*
 * Describes one store product for Json.NET: its id, whether it is consumable, whether it is shown,
 * and the payouts it grants. Two products are equal when all four values match, with payouts
 * compared element by element.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class IAPData : IEquatable<IAPData> 
{
    [JsonProperty]
    public readonly string Id;
    [JsonProperty]
    public readonly bool Consumable;

    [JsonProperty]
    public readonly PayoutData[] Payouts;
    [JsonProperty]
    public readonly bool Visible = true;

    public IAPData(string id, bool consumable, bool visible, PayoutData[] payouts)
    {
        Id = id;
        Consumable = consumable;
        Payouts = payouts;
        Visible = visible;
    }
    
    public bool Equals(IAPData other)
    {
        return other is not null 
               && Id == other.Id 
               && Consumable == other.Consumable 
               && Visible == other.Visible 
               && Payouts.SequenceEqual(other.Payouts);
    }
}
