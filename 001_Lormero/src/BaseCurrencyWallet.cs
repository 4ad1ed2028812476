using Lormero;
using UnityEngine;

/// <summary>
/// Abstract class representing a currency wallet which can store a generic value.
/// Contains the basic logic for earning/spending currency and storing it in the wallet.
/// </summary>
public abstract class BaseCurrencyWallet<TCurrency> : ICurrencyWallet<TCurrency>
{
    public CurrencyType CurrencyType { get; private set; }

    /// <summary>
    /// Raised after every change with the new balance, including resets.
    /// </summary>
    public delegate void CurrencyChangeHandler(TCurrency finalValue);
    public abstract event CurrencyChangeHandler OnChange;
    public delegate void CurrencyEarnedDeltaHandler(TCurrency delta, CurrencyEarnSource source, Vector3? sourcePosition);
    public abstract event CurrencyEarnedDeltaHandler OnEarn;
    public abstract event System.Action OnSpendFail;
    public abstract event CurrencyEarnedDeltaHandler OnEarnSilent;
    public delegate void CurrencyChangeDeltaHandler(TCurrency delta, Vector3? sourcePosition);
    public abstract event CurrencyChangeDeltaHandler OnSpend;
    public abstract event CurrencyChangeDeltaHandler OnSpendSilent;
    public abstract TCurrency TotalEarned { get; protected set; }
    public abstract TCurrency Current { get; protected set; }

    public BaseCurrencyWallet(CurrencyType currencyType)
    {
        CurrencyType = currencyType;
    }

    /// <summary>
    /// Earn and Spend raise OnEarn and OnSpend; the silent versions raise OnEarnSilent and
    /// OnSpendSilent instead, while OnChange fires for both.
    /// </summary>
    public virtual void Earn(TCurrency value, CurrencyEarnSource source, Vector3? sourcePosition = null)
    {
        Earn(value, source, sourcePosition, false);
    }

    /// <summary>
    /// IMPORTANT: IT IS A CODE SMELL TO USE SILENT WHEN NOT USING A REQUEST WRAPPER.
    /// OTHERWISE THERE'LL BE NO WAY BACK!
    /// </summary>
    public virtual void EarnSilent(TCurrency value, CurrencyEarnSource source, Vector3? sourcePosition = null)
    {
        Earn(value, source, sourcePosition, true);
    }

    protected abstract void Earn(TCurrency value, CurrencyEarnSource source, Vector3? sourcePosition, bool silent);
    public virtual bool Spend(TCurrency value, Vector3? sourcePosition = null)
    {
        return Spend(value, sourcePosition, false);
    }

    /// <summary>
    /// IMPORTANT: IT IS A CODE SMELL TO USE SILENT WHEN NOT USING A REQUEST WRAPPER.
    /// OTHERWISE THERE'LL BE NO WAY BACK!
    /// </summary>
    public virtual bool SpendSilent(TCurrency value, Vector3? sourcePosition = null)
    {
        return Spend(value, sourcePosition, true);
    }

    protected abstract bool Spend(TCurrency value, Vector3? sourcePosition, bool silent);
    public abstract bool CanSpend(TCurrency number);
    /// <summary>
    /// Sets both balance and lifetime total back to zero.
    /// </summary>
    public abstract void ResetWallet(); // Used in complete game reset

    public override string ToString()
    {
        // Number balances get the compact format, other types their own ToString.
        string current = Current is Number n ? n.ToNiceString(true, "0.00") : Current.ToString();
        return $"{GetType()} Current={current}";
    }
}
