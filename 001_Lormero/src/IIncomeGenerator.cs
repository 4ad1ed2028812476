/*
 * Income source with per-second production, a can-generate flag, stats and change event.
 */
using System;
using Lormero;

public interface IIncomeGenerator
{
    event Action OnProductionChange;
    Number CurrentProductionPerSecond { get; }
    bool CanGenerate { get; }
    IProductionStats Stats { get; }
}
