/*
 * Tracks a purchase from the moment it starts until the store answers. It holds the product id, a
 * fresh internal transaction id, the UTC start time and optional extra data. UpdateTransactionId
 * fills in the store's transaction id later, and CompletePurchaseData copies the rest when the
 * purchase ends.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class PendingPurchaseData
{
    [JsonProperty]
    public readonly string ProductId;
    [JsonProperty]
    public readonly string InternalTransactionId;
    [JsonProperty]
    public readonly DateTime DateStarted;
    [JsonProperty]
    public readonly Dictionary<string,string> AdditionalData;
    [JsonProperty]
    public string UnityTransactionId { get; private set; }


    /// <summary>
    /// Even when Json.NET calls it, this constructor draws a new internal id and start time on
    /// every run.
    /// </summary>
    [JsonConstructor]
    public PendingPurchaseData(string productId, Dictionary<string,string> additionalData = null)
    {
        ProductId = productId;
        InternalTransactionId = Guid.NewGuid().ToString("N");
        // May be null when none is given; CompletePurchaseData carries the same reference forward.
        AdditionalData = additionalData;
        DateStarted = DateTime.UtcNow;
    }
    
    public void UpdateTransactionId(string transactionId)
    {
        UnityTransactionId = transactionId;
    }
}
