/*
 * Holds the player's saved purchase history for Json.NET, split into purchases still pending and
 * purchases finished. DefaultStoreListener adds to PendingPurchases when a purchase starts.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class UserIAPData
{
    [JsonProperty] 
    public readonly List<PendingPurchaseData> PendingPurchases;
    [JsonProperty] 
    public readonly List<CompletePurchaseData> CompletePurchases;

    /// <summary>
    /// Used for a new player with no saved data; both lists start empty.
    /// </summary>
    public UserIAPData()
    {
        PendingPurchases = new List<PendingPurchaseData>();
        CompletePurchases = new List<CompletePurchaseData>();
    }
    
    [JsonConstructor]
    public UserIAPData(List<PendingPurchaseData> pendingPurchases, List<CompletePurchaseData> completePurchases)
    {
        // The loaded lists are kept exactly as given.
        PendingPurchases = pendingPurchases;
        CompletePurchases = completePurchases;
    }
}
