/*
 * Sums per-second production for a map's attractions and entrance, with and without boosts, and
 * caches each of the four results until something changes. Any production change from an
 * attraction or the entrance, and any boost activation or expiry, clears all four caches. It then
 * raises OnProductionChanged with a freshly computed boosted total. The income multiplier applies
 * to attractions only, and the entrance is added after it unscaled.
 */
using System.Collections.Generic;
using System.Linq;
using Lormero;

public class ProductionCalculator
{
    private readonly IReadOnlyList<IProductionStats> attractions;
    private readonly IIncomeGenerationSettings incomeGenerationSettings;
    private readonly IProductionStats entrance;

    /// <summary>
    /// Each flag guards the matching cache field below, and a false flag makes the next getter
    /// recompute.
    /// </summary>
    private bool useAttractionCache;
    private bool useCache;
    private bool useAttractionCacheNoBoost;
    private bool useCacheNoBoost;
    private Number attractionsProductionCache;
    private Number attractionsProductionCacheNoBoost;
    private Number totalProductionCache;
    private Number totalProductionCacheNoBoost;
    
    public event ProductionChangedHandler OnProductionChanged;

    public ProductionCalculator(IProductionStats entranceStats, IReadOnlyList<IProductionStats> attractionStats, ITimedBoostProvider incomeBoostManager, IIncomeGenerationSettings incomeGenerationSettings)
    {
        entrance = entranceStats;
        attractions = attractionStats;
        this.incomeGenerationSettings = incomeGenerationSettings;

        incomeBoostManager.OnBoostActivated += HandleBoostChange;
        incomeBoostManager.OnBoostExpired += HandleBoostChange;
        // The entrance is subscribed along with the attractions, so its changes also clear the
        // caches.
        foreach (IProductionStats attraction in attractions.Append(entrance))
        {
            attraction.OnProductionChanged += OnProductionChange;
        }
    }

    public Number GetAttractionsProductionPerSecond()
    {
        if (useAttractionCache)
        {
            return attractionsProductionCache;
        }
        
        Number newProductionSum = Number.Zero;
        foreach (IProductionStats attractionModel in attractions)
        {
            newProductionSum += attractionModel.CurrentProductionPerSecond;
        }

        useAttractionCache = true;
        // Example: attractions at 10 and 20 with a multiplier of 2 give (10 + 20) * 2 = 60, cached
        // until the next change.
        return attractionsProductionCache = newProductionSum * incomeGenerationSettings.ProductionMultiplier;
    }

    public Number GetTotalProductionPerSecond()
    {
        if (useCache)
        {
            return totalProductionCache;
        }

        // Entrance production is added after the multiplier, so 60 from attractions and an
        // entrance of 5 give a total of 65.
        Number newTotal = GetAttractionsProductionPerSecond() + entrance.CurrentProductionPerSecond;
        useCache = true;
        return totalProductionCache = newTotal;
    }

    public Number GetAttractionsProductionPerSecondNoBoost()
    {
        if (useAttractionCacheNoBoost)
        {
            return attractionsProductionCacheNoBoost;
        }
        
        Number newProductionSum = Number.Zero;
        foreach (IProductionStats attractionModel in attractions)
        {
            newProductionSum += attractionModel.CurrentProductionPerSecondNoBoost;
        }

        useAttractionCacheNoBoost = true;
        return attractionsProductionCacheNoBoost = newProductionSum * incomeGenerationSettings.ProductionMultiplier;
    }

    public Number GetTotalProductionPerSecondNoBoost()
    {
        if (useCacheNoBoost)
        {
            return totalProductionCacheNoBoost;
        }

        Number newTotal = GetAttractionsProductionPerSecondNoBoost() + entrance.CurrentProductionPerSecondNoBoost;
        useCacheNoBoost = true;
        return totalProductionCacheNoBoost = newTotal;
    }

    private void HandleBoostChange(TimedBoostActivation boostId)
    {
        // The activation argument is ignored, and every boost change clears the caches the same
        // way.
        OnProductionChange();
    }

    private void OnProductionChange()
    {
        useCache = false;
        useAttractionCache = false;
        useCacheNoBoost = false;
        useAttractionCacheNoBoost = false;
        // All four flags are cleared before the total is recomputed, so the event carries current
        // stats. The no-boost caches are refilled only when they are next read.
        OnProductionChanged?.Invoke(GetTotalProductionPerSecond());
    }
}
