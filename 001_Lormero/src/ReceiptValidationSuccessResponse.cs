/*
 * Holds the parsed fields of a successful receipt validation. Opt-in serialization maps only these
 * JsonProperty fields, and ToString prints them all on one line for logging.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class ReceiptValidationSuccessResponse
{
    /// <summary>
    /// These readonly fields are filled by Json.NET during deserialization, not by any constructor
    /// code.
    /// </summary>
    [JsonProperty] public readonly string OrderId;
    [JsonProperty] public readonly string PackageName;
    [JsonProperty] public readonly string Info;
    [JsonProperty] public readonly string PurchaseTime;
    [JsonProperty] public readonly string PurchaseState;
    [JsonProperty] public readonly string PurchaseToken;
    [JsonProperty] public readonly string Status;
    [JsonProperty] public readonly string Service;
    [JsonProperty] public readonly bool Sandbox;

    public override string ToString() => 
        $"OrderId={OrderId}, packageName={PackageName}, info={Info}, purchaseTime={PurchaseTime}, " +
        $"purchaseState={PurchaseState}, purchaseToken={PurchaseToken}, status={Status}, service={Service}, sandbox={Sandbox}";
}
