/*
 * Holds one reward, a currency amount or a product, for Json.NET; with OptIn only the two
 * JsonProperty fields are serialized.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class GenericRewardData
{
    /// <summary>
    /// Either field may be null; the fulfillers check CurrencyReward first.
    /// </summary>
    [JsonProperty]
    public readonly CurrencyReward CurrencyReward;
    [JsonProperty]
    public readonly ProductReward ProductReward;

    public GenericRewardData(CurrencyReward currencyReward, ProductReward productReward)
    {
        CurrencyReward = currencyReward;
        ProductReward = productReward;
    }
}
