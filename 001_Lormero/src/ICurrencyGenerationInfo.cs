/*
 * Production and wallet view for one map: it exposes the wallets and per-second production for
 * attractions alone or in total, each with and without boost, plus a production changed event.
 */
using Lormero;

public interface ICurrencyGenerationInfo
{
    event ProductionChangedHandler OnProductionChanged;
    MapId MapId { get; }
    IWalletsProvider WalletsProvider { get; }
    ISoftCurrencyWalletModel SoftCurrencyWallet { get; }
    HardCurrencyWallet HardCurrencyWallet { get; }
    Number GetAttractionsProductionPerSecond();
    Number GetTotalProductionPerSecond();
    Number GetAttractionsProductionPerSecondNoBoost();
    Number GetTotalProductionPerSecondNoBoost();
}
