/// <summary>
/// Adds the hard currency wallet to the soft currency wallet provider.
/// </summary>
public interface IWalletsProvider : ISoftCurrencyWalletProvider {
    HardCurrencyWallet HardCurrencyWallet { get; }
}
