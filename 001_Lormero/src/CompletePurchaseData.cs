/*
 * Records the outcome of one in-app purchase so it can be saved with Newtonsoft.Json. The record
 * holds the product, both transaction ids, UTC start and completion times, extra string data, a
 * success flag and a failure reason. One constructor builds a record from scratch, and one
 * finishes a PendingPurchaseData, keeping that purchase's internal id, start time and extra data.
 * A third rebuilds a saved record from JSON. All fields are readonly, so a record does not change
 * after it is built.
 */
using System;

public class CompletePurchaseData
{
    [Newtonsoft.Json.JsonProperty] public readonly string ProductId;
    /// <summary>
    /// Only the JSON constructor sets this; the other two constructors leave it null.
    /// </summary>
    [Newtonsoft.Json.JsonProperty] public readonly string UnityTransactionId;
    [Newtonsoft.Json.JsonProperty] public readonly string InternalTransactionId;
    [Newtonsoft.Json.JsonProperty] public readonly DateTime DateCompleted;
    [Newtonsoft.Json.JsonProperty] public readonly DateTime DateStarted;
    [Newtonsoft.Json.JsonProperty] public readonly System.Collections.Generic.Dictionary<string,string> AdditionalData;
    [Newtonsoft.Json.JsonProperty] public readonly bool Success;
    /// <summary>
    /// When no failure reason is given, this keeps the enum's default value, so read it together
    /// with Success.
    /// </summary>
    [Newtonsoft.Json.JsonProperty] public readonly UnityEngine.Purchasing.PurchaseFailureReason Error;

    public CompletePurchaseData(string productId, 
        bool success, 
        UnityEngine.Purchasing.PurchaseFailureReason? error = null)
    {
        this.ProductId = productId;
        // Format "N" gives 32 hex digits with no hyphens.
        InternalTransactionId = Guid.NewGuid().ToString("N");
        DateCompleted = DateTime.UtcNow;
        // There is no pending purchase to copy from, so start and completion are both stamped now,
        // from two separate clock reads.
        DateStarted = DateTime.UtcNow;
        AdditionalData = new System.Collections.Generic.Dictionary<string, string>();
        Success = success;

        // A null reason leaves Error at its default.
        if (error != null)
        {
            Error = error.Value;
        }
    }
    
    public CompletePurchaseData(PendingPurchaseData pendingPurchase, 
        bool success, 
        UnityEngine.Purchasing.PurchaseFailureReason? error = null)
    {
        ProductId = pendingPurchase.ProductId;
        InternalTransactionId = pendingPurchase.InternalTransactionId;
        DateCompleted = DateTime.UtcNow;
        DateStarted = pendingPurchase.DateStarted;
        // This assigns the same dictionary instance, so a change made through either object is
        // seen by both.
        AdditionalData = pendingPurchase.AdditionalData;
        Success = success;

        if (error != null)
        {
            Error = error.Value;
        }
    }
    
    /// <summary>
    /// Json.NET calls this constructor when loading and matches each parameter to the JSON member
    /// of the same name.
    /// </summary>
    [Newtonsoft.Json.JsonConstructor]
    public CompletePurchaseData(string productId,
        string unityTransactionId,
        string internalTransactionId,
        DateTime dateCompleted,
        DateTime dateStarted,
        System.Collections.Generic.Dictionary<string,string> additionalData,
        bool success,
        UnityEngine.Purchasing.PurchaseFailureReason error)
    {
        this.ProductId = productId;
        this.UnityTransactionId = unityTransactionId;
        this.InternalTransactionId = internalTransactionId;
        this.DateCompleted = dateCompleted;
        this.DateStarted = dateStarted;
        this.AdditionalData = additionalData;
        this.Success = success;
        this.Error = error;
    }
}
