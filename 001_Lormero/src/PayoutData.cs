/*
 * Wraps one reward that a product grants, serialized by Json.NET, and hands equality to the
 * reward.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

[JsonObject(MemberSerialization.OptIn)]
public class PayoutData : IEquatable<PayoutData>
{
    [JsonProperty]
    public readonly GenericRewardData Reward;

    public PayoutData(GenericRewardData reward)
    {
        Reward = reward;
    }
    
    public bool Equals(PayoutData other)
    {
        // The null check covers only other; Reward's own Equals decides the match, and
        // IAPData.Equals relies on it.
        return other is not null && Reward.Equals(other.Reward);
    }
}
