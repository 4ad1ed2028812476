/*
 * Generic wallet over a currency value, tracking the current balance and the total earned. Earn
 * and Spend each have a Silent form and an optional world position. The spend methods and CanSpend
 * return a bool, and ResetWallet takes no arguments.
 */
using Lormero;
using UnityEngine;

public interface ICurrencyWallet<TCurrency>
{
    TCurrency TotalEarned { get; }
    TCurrency Current { get; }

    CurrencyType CurrencyType { get; }

    void Earn(TCurrency value, CurrencyEarnSource source, Vector3? sourcePosition=null);
    void EarnSilent(TCurrency value, CurrencyEarnSource source, Vector3? sourcePosition= null);
    bool Spend(TCurrency value, Vector3? sourcePosition = null);
    bool SpendSilent(TCurrency value, Vector3? sourcePosition = null);
    bool CanSpend(TCurrency number);
    void ResetWallet();
}
