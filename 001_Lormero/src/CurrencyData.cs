using Newtonsoft.Json;

/// <summary>
/// Model / raw data representing a currency wallet.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class CurrencyData<T>
{
    /// <summary>
    /// The serialized state of a wallet; both properties must stay public and settable for JSON to
    /// restore them.
    /// </summary>
    [JsonProperty]
    public T TotalEarned { get; set; }
    [JsonProperty]
    public T Current { get; set; }
}
