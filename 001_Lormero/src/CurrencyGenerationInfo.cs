/*
 * Bundles one map's currency view: that map's soft currency wallet, the shared hard currency
 * wallet and its production rates. All four production getters forward to a ProductionCalculator
 * built from the entrance and attraction stats. The calculator's change event is raised again as
 * this object's OnProductionChanged, carrying the new total per second.
 */
using System.Collections.Generic;
using Lormero;
using UnityEngine.Purchasing;

public class CurrencyGenerationInfo : ICurrencyGenerationInfo
{
    private readonly ProductionCalculator productionCalculator;
    public event ProductionChangedHandler OnProductionChanged;
    public MapId MapId { get; }

    public ISoftCurrencyWalletModel SoftCurrencyWallet { get; private set; }
    /// <summary>
    /// Read through the provider on every access instead of being stored, unlike the soft wallet.
    /// </summary>
    public HardCurrencyWallet HardCurrencyWallet => WalletsProvider.HardCurrencyWallet;
    public IWalletsProvider WalletsProvider { get; }

    public CurrencyGenerationInfo(MapId mapId, IWalletsProvider walletsProvider, IReadOnlyList<IProductionStats> attractionsData,
        IProductionStats entranceData, ITimedBoostProvider incomeBoostManager, IIncomeGenerationSettings incomeGenerationSettings)
    {
        MapId = mapId;
        WalletsProvider = walletsProvider;
        // The soft wallet is looked up once, so it stays tied to the map given here.
        SoftCurrencyWallet = walletsProvider.GetSoftCurrencyWallet(mapId);

        productionCalculator = new ProductionCalculator(entranceData, attractionsData, incomeBoostManager, incomeGenerationSettings);
        productionCalculator.OnProductionChanged += RaiseProductionChanged;
    }

    private void RaiseProductionChanged(Number currentProductionPerSecond)
    {
        OnProductionChanged?.Invoke(currentProductionPerSecond);
    }

    public Number GetAttractionsProductionPerSecond()
    {
        return productionCalculator.GetAttractionsProductionPerSecond();
    }

    public Number GetTotalProductionPerSecond()
    {
        return productionCalculator.GetTotalProductionPerSecond();
    }

    public Number GetAttractionsProductionPerSecondNoBoost()
    {
        return productionCalculator.GetAttractionsProductionPerSecondNoBoost();
    }

    public Number GetTotalProductionPerSecondNoBoost()
    {
        return productionCalculator.GetTotalProductionPerSecondNoBoost();
    }
}
