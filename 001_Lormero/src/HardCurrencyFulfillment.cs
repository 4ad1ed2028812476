/// <summary>
/// Grants a hard-currency product by walking its payouts. Each currency reward is earned with the
/// Shop source and shown as earned-item feedback, and payouts without one are skipped. There is no
/// ownership check, so every call grants again.
/// </summary>
public class HardCurrencyFulfillment : IIAPFulfillment
{
    private readonly IWalletsProvider wallets;
    private readonly ItemEarnedManager itemEarnedFeedback;
    private readonly IAPData product;

    public HardCurrencyFulfillment(IAPData product,
        IWalletsProvider wallets,
        ItemEarnedManager itemEarnedFeedback)
    {
        this.wallets = wallets;
        this.itemEarnedFeedback = itemEarnedFeedback;
        this.product = product;
    }

    public void GrantReward()
    {
        foreach (var payout in product.Payouts)
        {
            var currencyReward = payout.Reward.CurrencyReward;
            if (currencyReward == null)
                continue;
            var wallet = currencyReward.GetValue(wallets);
            wallet.Earn(CurrencyEarnSource.Shop);
            
            itemEarnedFeedback.Show(new CurrencyInfo(currencyReward.CurrencyAmount, currencyReward.CurrencyType, currencyReward.MapId));
        }
    }
}
