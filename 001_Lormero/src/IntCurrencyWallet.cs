/*
 * An integer wallet that reads and writes its balance and lifetime total directly on the
 * CurrencyData model it is given. Changes therefore land in that shared model object. Earn and
 * Spend update the model, raise OnChange with the new balance, and then raise either the silent
 * event or the normal delta event.
 */
using UnityEngine;

public class IntCurrencyWallet<TModel> : BaseCurrencyWallet<int> where TModel : CurrencyData<int>
{
    private readonly TModel model;

    public override event CurrencyChangeHandler OnChange;
    public override event CurrencyEarnedDeltaHandler OnEarn;
    public override event CurrencyChangeDeltaHandler OnSpend;
    public override event System.Action OnSpendFail;
    public override event CurrencyEarnedDeltaHandler OnEarnSilent;
    public override event CurrencyChangeDeltaHandler OnSpendSilent;

    public override int TotalEarned { get => model.TotalEarned; protected set => model.TotalEarned = value; }
    public override int Current { get => model.Current; protected set => model.Current = value; }

    public IntCurrencyWallet(TModel model, CurrencyType currencyType) : base(currencyType)
    {
        this.model = model;
    }

    protected override void Earn(int value, CurrencyEarnSource source, Vector3? sourcePosition, bool silent)
    {
        // Earning zero does nothing: no totals change and no events fire.
        if (value is 0)
        {
            return;
        }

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

    protected override bool Spend(int value, Vector3? sourcePosition, bool silent)
    {
        // Spending zero succeeds without firing any event, not even OnChange.
        if (value is 0)
        {
            return true;
        }

        // A failed spend leaves the balance untouched and fires only OnSpendFail.
        if (!CanSpend(value))
        {
            OnSpendFail?.Invoke();
            return false;
        }

        Current -= value;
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

    public override bool CanSpend(int number)
    {
        // A spend is allowed when the balance would not drop below zero: with Current at 50, a
        // spend of 50 passes and 51 fails.
        return Current - number >= 0;
    }

    public override void ResetWallet()
    {
        // The lifetime total is cleared as well, and OnChange reports the zero balance.
        Current = 0;
        TotalEarned = 0;
        OnChange?.Invoke(Current);
    }
}
