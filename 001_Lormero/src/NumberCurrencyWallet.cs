/*
 * A Number-based wallet, used for soft currency, that keeps its balance and lifetime total on the
 * CurrencyData model it is given. Affordability compares both values truncated to three decimals.
 * Spending clamps the balance at zero, so an amount that passes the truncated check cannot leave a
 * small negative remainder. Each change raises OnChange and then either the silent or the normal
 * delta event.
 */
using Lormero;
using Lormero.Extensions;
using UnityEngine;

public class NumberCurrencyWallet<TModel> : BaseCurrencyWallet<Number> where TModel : CurrencyData<Number>
{
    private readonly TModel model;

    public override event CurrencyChangeHandler OnChange;
    public override event CurrencyEarnedDeltaHandler OnEarn;
    public override event CurrencyChangeDeltaHandler OnSpend;
    public override event CurrencyEarnedDeltaHandler OnEarnSilent;
    public override event CurrencyChangeDeltaHandler OnSpendSilent;
    public override event System.Action OnSpendFail;
    public override Number TotalEarned { get => model.TotalEarned; protected set => model.TotalEarned = value; }
    public override Number Current { get => model.Current; protected set => model.Current = value; }

    public NumberCurrencyWallet(TModel model, CurrencyType currencyType) : base(currencyType)
    {
        this.model = model;
    }

    protected override void Earn(Number value, CurrencyEarnSource source, Vector3? sourcePosition, bool silent)
    {
        // Unlike the integer wallet, earning zero still writes to the model and fires OnChange and
        // an earn event.
        Current += value;
        TotalEarned += value;
        OnChange?.Invoke(Current);

        if (silent)
        {
            OnEarnSilent?.Invoke(value, source, sourcePosition);
        }
        else
        {
            OnEarn?.Invoke(value, source, sourcePosition);
        }
    }

    protected override bool Spend(Number value, Vector3? sourcePosition, bool silent)
    {
        // The affordability check runs first, so the near-zero and negative checks below only see
        // amounts that already passed it.
        if (!CanSpend(value))
        {
            OnSpendFail?.Invoke();
            return false;
        }

        if (Mathn.IsApproximatelyZero(value))
        {
            return true;
        }

        // Negative amounts pass CanSpend, so they are refused here with OnSpendFail instead of
        // being subtracted.
        if (Mathn.IsNegative(value))
        {
            OnSpendFail?.Invoke();
            return false;
        }

        // The clamp handles amounts that pass the truncated check but exceed the exact balance.
        // For example, Current 1.0004 and a value of 1.0009 both truncate to 1.000, so the result
        // is 0 rather than -0.0005.
        Current = Mathn.Max(Number.Zero, Current - value);
        OnChange?.Invoke(Current);

        if (silent)
        {
            OnSpendSilent?.Invoke(value, sourcePosition);
        }
        else
        {
            OnSpend?.Invoke(value, sourcePosition);
        }

        return true;
    }

    public override bool CanSpend(Number number)
    {
        // Differences below the third decimal are ignored, so 2.0001 can pay for 2.0009.
        return Mathn.Truncate(Current, 3) >= Mathn.Truncate(number, 3);
    }

    public override void ResetWallet()
    {
        Current = Number.Zero;
        TotalEarned = Number.Zero;
        OnChange?.Invoke(Current);
    }
}
