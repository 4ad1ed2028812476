/*
 * A Number wallet over a soft-currency model, exposed through ISoftCurrencyWalletModel.
 */
using Lormero;

public class SoftCurrencyWalletModel : NumberCurrencyWallet<CurrencyData<Number>>, ISoftCurrencyWalletModel
{
    public SoftCurrencyWalletModel(CurrencyData<Number> model, CurrencyType currencyType) : base(model, currencyType) {}
}
