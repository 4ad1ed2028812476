/// <summary>
/// Unit of value production in the game.
/// </summary>
public readonly struct Currency
{
    /// <summary>
    /// This is the relative amount as printed. AsAbsolute is what turns it into an AbsoluteCurrency
    /// that wallets can spend.
    /// </summary>
    public readonly int Value;
    public readonly CurrencyType Type;
    public readonly MapId MapId;

    public ICurrencyUIInfo UIInfo => CurrencyDatabase.Instance.Get(MapId, Type);
    public string LocalizedName => GetLocalizedName(Type);
    public UnityEngine.Sprite Icon => CurrencyInfo.GetEmojiIcon(MapId, Type);
    public string Emoji => CurrencyInfo.GetEmoji(MapId, Type);

    public Currency(int value, CurrencyType type, MapId mapId)
    {
        Value = value;
        Type = type;
        MapId = mapId;
    }

    private static readonly StaticLocalizedText genericCurrency = new("$0 $1");

    public static string GetLocalizedName(CurrencyType type) => CurrencyInfo.GetLocalizedName(type);
    /// <summary>
    /// Generation info is needed here because soft amounts are multiplied by the current production
    /// per second.
    /// </summary>
    public AbsoluteCurrency AsAbsolute(ICurrencyGenerationInfo info) => AbsoluteCurrency.FromRelativeCurrency(info, Value, Type);

    public override string ToString()
    {
        // Unlike AbsoluteCurrency, this inserts the raw integer with no number formatting.
        return genericCurrency.Format(Value, LocalizedName);
    }
}
