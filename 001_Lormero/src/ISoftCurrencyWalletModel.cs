/*
 * Declares earn and spend calls, each with a silent variant and an optional source position, and
 * matching change, earn and spend events whose handler types come from
 * BaseCurrencyWallet<Lormero.Number>.
 */
using Lormero;
using UnityEngine;

/// <summary>
/// Soft currency wallet using Lormero.Number for large values.
/// </summary>
public interface ISoftCurrencyWalletModel {
    event BaseCurrencyWallet<Lormero.Number>.CurrencyChangeHandler OnChange;
    event BaseCurrencyWallet<Lormero.Number>.CurrencyEarnedDeltaHandler OnEarn;
    event BaseCurrencyWallet<Lormero.Number>.CurrencyChangeDeltaHandler OnSpend;
    event BaseCurrencyWallet<Lormero.Number>.CurrencyEarnedDeltaHandler OnEarnSilent;
    event BaseCurrencyWallet<Lormero.Number>.CurrencyChangeDeltaHandler OnSpendSilent;

    Number TotalEarned { get; }
    Number Current { get; }

    void Earn(Number value, CurrencyEarnSource source, Vector3? sourcePosition = null);
    void EarnSilent(Number value, CurrencyEarnSource source, Vector3? sourcePosition = null);
    /// <summary>
    /// Unlike the earn calls, both spend calls return a bool, and CanSpend takes an amount to check
    /// before spending.
    /// </summary>
    bool Spend(Number value, Vector3? sourcePosition = null);
    bool SpendSilent(Number value, Vector3? sourcePosition = null);
    bool CanSpend(Number number);
    void ResetWallet();
}
