using Lormero;
using Newtonsoft.Json;

/// <summary>
/// An absolute amount of one currency; soft currency is paid into the wallet of MapId.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class CurrencyReward
{
    [JsonProperty]
    public CurrencyType CurrencyType { get; }
    [JsonProperty]
    public Number CurrencyAmount { get; set; }
    [JsonProperty]
    public MapId MapId { get; }

    [JsonConstructor]
    public CurrencyReward(CurrencyType currencyType, Number currencyAmount, MapId mapId)
    {
        CurrencyType = currencyType;
        CurrencyAmount = currencyAmount;
        MapId = mapId;
    }

    public AbsoluteCurrency GetValue(IWalletsProvider wallets)
    {
        return new AbsoluteCurrency(wallets, CurrencyAmount, CurrencyType, MapId);
    }
}
