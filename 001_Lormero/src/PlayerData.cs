/*
 * Serializable player state: purchases, inventory, hard currency, soft-currency wallets keyed by
 * int, and karma. It uses opt-in Json.NET serialization. The members are get-only apart from
 * Karma, so JSON reaches them through the JsonConstructor. That constructor replaces a null
 * purchase record, inventory or wallet map with an empty one. The parameterless constructor
 * creates every container and leaves Karma at 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class PlayerData : IPlayerData
{
    [JsonProperty] public UserIAPData IAPData { get; }
    [JsonProperty] public InventoryData Inventory { get; }
    [JsonProperty] public CurrencyData<int> HardCurrency { get; }
    [JsonProperty] public Dictionary<int, CurrencyData<Lormero.Number>> SoftCurrencyWallets { get; }
    [JsonProperty] public int Karma { get; set; }
    
    [JsonConstructor]
    public PlayerData(
        UserIAPData iapData,
        InventoryData inventory,
        CurrencyData<int> hardCurrency,
        Dictionary<int, CurrencyData<Lormero.Number>> softCurrencyWallets,
        int karma)
    {
        IAPData = iapData ?? new UserIAPData();
        Inventory = inventory ?? new InventoryData();
        // HardCurrency is not defaulted here, so it stays null when the JSON lacks it.
        HardCurrency = hardCurrency;
        SoftCurrencyWallets = softCurrencyWallets ?? new Dictionary<int, CurrencyData<Lormero.Number>>();
        Karma = karma;
    }
    
    public PlayerData()
    {
        Inventory = new InventoryData();
        HardCurrency = new CurrencyData<int>();
        SoftCurrencyWallets = new Dictionary<int, CurrencyData<Lormero.Number>>();
        IAPData = new UserIAPData();
    }

    public override string ToString()
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
    }
}
