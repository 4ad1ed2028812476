/*
 * Product model for hard-currency packages. The icon is looked up by product id in the icon
 * database, and the reward shown is the first currency payout, valued against the player's
 * wallets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public class HardCurrencyIAPModel : IAPProductModel
{
    public const string ITEM_PREFIX = "com.lormero.idlesports.hardcurrency";

    public override Sprite Icon => ResourcesDatabase<IAPIconDatabase>.Instance.GetById(Id).Icon;
    public override string RewardText => RewardValue.ToEmojiString();
    
    /// <summary>
    /// Recomputed on every read. First throws if no payout carries a currency reward.
    /// </summary>
    public AbsoluteCurrency RewardValue => data.Payouts.First(x => x.Reward.CurrencyReward != null).Reward
        .CurrencyReward.GetValue(wallets);

    private readonly IWalletsProvider wallets;

    public HardCurrencyIAPModel(IWalletsProvider wallets, Product product, IAPData data) : base(product, data)
    {
        this.wallets = wallets;
    }
}
