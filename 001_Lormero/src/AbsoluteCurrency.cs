/*
 * Holds a currency amount that is already resolved, tied to a map and to a wallet provider.
 * Spending, earning and affordability checks go to that map's soft wallet or to the single hard
 * wallet, depending on the type. FromRelativeCurrency turns a relative amount into an absolute one
 * by scaling soft amounts by the current production rate. Display helpers format the amount with
 * the same emoji, icon and localized-name lookups that CurrencyInfo provides.
 */
using Lormero;
using Lormero.Formatters;
using UnityEngine;
using static CurrencyInfo;

/// <summary>
/// Currency generated as is, no multipliers.
/// </summary>
public readonly struct AbsoluteCurrency
{
    public readonly Number Value;
    public readonly CurrencyType Type;
    public readonly MapId MapId;
    /// <summary>
    /// Every wallet operation goes through this provider, so a value created with
    /// default(AbsoluteCurrency) has no provider to route to.
    /// </summary>
    private readonly IWalletsProvider wallets;

    /// <summary>
    /// Hard-currency operations use this integer form of Value rather than the Number itself.
    /// </summary>
    public int IntValue => (int)Value;
    public ICurrencyUIInfo UIInfo => CurrencyDatabase.Instance.Get(MapId, Type);
    public string LocalizedName => Currency.GetLocalizedName(Type);
    public Sprite Icon => GetEmojiIcon(MapId, Type);
    public string Emoji => GetEmoji(MapId, Type);

    public AbsoluteCurrency(IWalletsProvider wallets, Number value, CurrencyType type, MapId mapId)
    {
        this.wallets = wallets;
        MapId = mapId;
        Value = value;
        Type = type;
    }

    public static AbsoluteCurrency FromRelativeCurrency(ICurrencyGenerationInfo info, int value, CurrencyType type)
    {
        Number realValue;
        // Soft amounts are counted in seconds of production: a value of 5 with 2 per second gives
        // 10. Hard amounts are used as they are.
        if (type == CurrencyType.Soft)
        {
            realValue = info.GetTotalProductionPerSecond() * value;
        }
        else
        {
            realValue = new Number(value);
        }

        return new AbsoluteCurrency(info.WalletsProvider, realValue, type, info.MapId);
    }

    private static readonly StaticLocalizedText genericCurrency = new("$0 $1");

    public static string GetLocalizedName(CurrencyType type) => Currency.GetLocalizedName(type);
    public string ToFormattedString() => CurrencyInfo.ToFormattedString(Value, Type);
    /// <summary>
    /// Types other than Soft and Hard can never be spent: CanSpend and Spend return false, and Earn
    /// and EarnSilent do nothing.
    /// </summary>
    public bool CanSpend() => Type switch
    {
        CurrencyType.Soft => wallets.GetSoftCurrencyWallet(MapId).CanSpend(Value),
        CurrencyType.Hard => wallets.HardCurrencyWallet.CanSpend(IntValue),
        _ => false
    };
    public bool Spend(Vector3? sourcePosition = null) => Type switch
    {
        CurrencyType.Soft => wallets.GetSoftCurrencyWallet(MapId).Spend(Value, sourcePosition),
        CurrencyType.Hard => wallets.HardCurrencyWallet.Spend(IntValue, sourcePosition),
        _ => false
    };
    public void Earn(CurrencyEarnSource source, Vector3? sourcePosition = null)
    {
        switch (Type)
        {
            case CurrencyType.Soft:
                wallets.GetSoftCurrencyWallet(MapId).Earn(Value, source, sourcePosition);
                break;
            case CurrencyType.Hard:
                wallets.HardCurrencyWallet.Earn(IntValue, source, sourcePosition);
                break;
        }
    }
    public void EarnSilent(CurrencyEarnSource source, Vector3? sourcePosition = null)
    {
        switch (Type)
        {
            case CurrencyType.Soft:
                wallets.GetSoftCurrencyWallet(MapId).EarnSilent(Value, source, sourcePosition);
                break;
            case CurrencyType.Hard:
                wallets.HardCurrencyWallet.EarnSilent(IntValue, source, sourcePosition);
                break;
        }
    }
    /// <summary>
    /// Soft amounts show the emoji and then the Number with two decimals. Hard amounts use the
    /// integer value grouped by thousands with spaces. Any other type gives an empty string.
    /// </summary>
    public string ToEmojiString() =>
        Type switch
        {
            CurrencyType.Soft => Emoji + Value.ToNiceString(false, "0.00"),
            CurrencyType.Hard => Emoji + NumberFormatter.ToSpacedThousandString(IntValue),
            _ => ""
        };

    /// <summary>
    /// The formatted amount fills "$0" and the localized name fills "$1".
    /// </summary>
    public override string ToString()
    {
        return genericCurrency.Format(ToFormattedString(), LocalizedName);
    }
}
