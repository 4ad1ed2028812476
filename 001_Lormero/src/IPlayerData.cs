/*
 * Player data holding IAP data, inventory, hard currency, a read-write karma value and soft
 * currency wallets keyed by int.
 */
using System.Collections.Generic;

public interface IPlayerData {
    UserIAPData IAPData { get; }
    InventoryData Inventory { get; }
    CurrencyData<int> HardCurrency { get; }
    Dictionary<int, CurrencyData<Lormero.Number>> SoftCurrencyWallets { get; }
    int Karma { get; set; }
}
