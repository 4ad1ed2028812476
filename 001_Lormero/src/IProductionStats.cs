/*
 * Production figures as Lormero.Number, with income and production per second each given with and
 * without boosts, plus a generation flag and a change event.
 */
using System;

public interface IProductionStats {
    event Action OnProductionChanged;

    bool CanGenerate { get; }
    Lormero.Number CurrentIncome { get; }
    Lormero.Number CurrentIncomeNoBoost { get; }
    Lormero.Number CurrentProductionPerSecond { get; }
    Lormero.Number CurrentProductionPerSecondNoBoost { get; }
}
