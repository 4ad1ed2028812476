using System;
using System.Collections.Generic;
using Lormero;

/// <summary>
/// The player's wallets: one soft currency wallet per map, saved under the map's number, and the
/// hard currency wallet. The active soft wallet is the one of the map being played.
/// </summary>
public class WalletsManager : IWalletsProvider
{
    private readonly PlayerData data;
    private readonly Dictionary<MapId, SoftCurrencyWalletModel> softCurrencyWallets = new Dictionary<MapId, SoftCurrencyWalletModel>();

    private MapId activeMapId = MapId.Invalid;

    public event Action OnActiveSoftCurrencyWalletChange;

    public HardCurrencyWallet HardCurrencyWallet { get; }

    public WalletsManager(PlayerData data)
    {
        this.data = data;

        foreach (var wallet in data.SoftCurrencyWallets)
        {
            softCurrencyWallets.Add((MapId)wallet.Key, new SoftCurrencyWalletModel(wallet.Value, CurrencyType.Soft));
        }

        HardCurrencyWallet = new HardCurrencyWallet(data.HardCurrency);
    }

    /// <summary>
    /// A map played for the first time gets an empty wallet, added to the save; MapId.Invalid gets an
    /// empty one that is not kept.
    /// </summary>
    public ISoftCurrencyWalletModel GetSoftCurrencyWallet(MapId mapId)
    {
        if (mapId == MapId.Invalid)
        {
            return new SoftCurrencyWalletModel(new CurrencyData<Number>(), CurrencyType.Soft);
        }

        if (!softCurrencyWallets.TryGetValue(mapId, out var wallet))
        {
            var walletData = new CurrencyData<Number>();
            data.SoftCurrencyWallets[(int)mapId] = walletData;
            wallet = new SoftCurrencyWalletModel(walletData, CurrencyType.Soft);
            softCurrencyWallets.Add(mapId, wallet);
        }

        return wallet;
    }

    public ISoftCurrencyWalletModel GetActiveSoftCurrencyWallet()
    {
        return activeMapId == MapId.Invalid ? null : GetSoftCurrencyWallet(activeMapId);
    }

    /// <summary>
    /// Called by the session when the active map changes.
    /// </summary>
    public void ChangeActiveWallet(MapId mapId)
    {
        activeMapId = mapId;
        OnActiveSoftCurrencyWalletChange?.Invoke();
    }
}
