using Newtonsoft.Json;

/// <summary>
/// Amount of a catalog product given by a bundle.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class ProductReward
{
    [JsonProperty]
    public readonly string Id;
    [JsonProperty]
    public readonly int Amount;

    public ProductReward(string id, int amount)
    {
        Id = id;
        Amount = amount;
    }
}
