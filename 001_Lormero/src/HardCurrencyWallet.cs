/// <summary>
/// An integer wallet that is fixed to the Hard currency type.
/// </summary>
public class HardCurrencyWallet : IntCurrencyWallet<CurrencyData<int>>
{
    public HardCurrencyWallet(CurrencyData<int> model) : base(model, CurrencyType.Hard) {}
}
