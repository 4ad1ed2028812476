/*
 * Gives the soft currency wallet for a map id or the active one, and signals when the active
 * wallet changes.
 */
using System;

public interface ISoftCurrencyWalletProvider {
    event Action OnActiveSoftCurrencyWalletChange;

    ISoftCurrencyWalletModel GetSoftCurrencyWallet(MapId mapId);
    ISoftCurrencyWalletModel GetActiveSoftCurrencyWallet();
}
