/*
 * JSON shape of a bundle: its id plus the reward list read from the "items" key through the marked
 * constructor.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class ProductBundleData
{
    [JsonProperty]
    public string BundleId { get; }
    [JsonProperty("items")]
    public GenericRewardData[] Products { get; }

    [JsonConstructor]
    public ProductBundleData(string bundleId, GenericRewardData[] products)
    {
        BundleId = bundleId;
        Products = products;
    }

}
