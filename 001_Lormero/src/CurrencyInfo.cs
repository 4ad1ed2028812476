/*
 * Carries a currency amount, its type and its source map for display. It also provides the static
 * lookups that the other currency types share for localized names, formatted amounts, icons and
 * emoji tags. The emoji name is "Hard" for hard currency and "Soft" plus the map's integer id for
 * soft currency. Soft names are cached per map, and timer variants add "Timer" to the end. Icons
 * come from CurrencyDatabase by map and type.
 */
using Lormero;
using Lormero.Formatters;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Relative currency given to the player on a state event.
/// This is the value printed on the sprite.
/// </summary>
public struct CurrencyInfo
{
    private const string TIMER_EMOJI_SUFFIX = "Timer";

    private static readonly StaticLocalizedText softCurrency = new(Lormero.Localization.LanguageStrings.SoftCurrency);
    private static readonly StaticLocalizedText hardCurrency = new(Lormero.Localization.LanguageStrings.HardCurrency);
    /// <summary>
    /// The enum names are computed once here so that emoji-name lookups don't call ToString on
    /// every use.
    /// </summary>
    private static readonly string HardCurrencyToString = CurrencyType.Hard.ToString();
    private static readonly string SoftCurrencyToString = CurrencyType.Soft.ToString();
    /// <summary>
    /// GetEmojiName fills this cache lazily, one entry per soft-currency map. The 4 is only the
    /// starting capacity.
    /// </summary>
    private static readonly Dictionary<MapId, string> SoftCurrencyStrings = new(4);

    public readonly Number Value;
    public readonly CurrencyType Type;
    public readonly MapId SourceWalletId;

    public int IntValue => (int)Value;
    public string Emoji => GetEmoji(SourceWalletId, Type);
    public string TimerEmoji => GetTimerEmoji(SourceWalletId, Type);
    public string EmojiName => GetEmojiName(SourceWalletId, Type);
    public string TimerEmojiName => EmojiName + TIMER_EMOJI_SUFFIX;
    public string LocalizedName => GetLocalizedName(Type);
    public Sprite Icon => GetEmojiIcon(SourceWalletId, Type);
    public Sprite HighQualityIcon => GetHighQualityIcon(SourceWalletId, Type);

    public CurrencyInfo(Number value, CurrencyType type, MapId sourceWalletId)
    {
        Value = value;
        Type = type;
        SourceWalletId = sourceWalletId;
    }

    public static CurrencyInfo FromAbsoluteCurrency(AbsoluteCurrency currency) => new(currency.Value, currency.Type, currency.MapId);
    public string ToFormattedString() => ToFormattedString(Value, Type);
    public string ToEmojiString() => Emoji + Value.ToNiceString(false, "0.00");

    /// <summary>
    /// Any type other than Soft or Hard gives null.
    /// </summary>
    public static string GetLocalizedName(CurrencyType type) => type switch
    {
        CurrencyType.Soft => (string)softCurrency,
        CurrencyType.Hard => (string)hardCurrency,
        _ => default
    };

    /// <summary>
    /// Hard amounts are cast to int before grouping, so only the integer part of the Number is
    /// shown.
    /// </summary>
    public static string ToFormattedString(Number value, CurrencyType type) => type switch
    {
        CurrencyType.Soft => value.ToNiceString(true, "0.00"),
        CurrencyType.Hard => NumberFormatter.ToSpacedThousandString((int)value),
        _ => ""
    };

    public static Sprite GetHighQualityIcon(MapId mapId, CurrencyType type) => CurrencyDatabase.Instance.Get(mapId, type).HighQualityIcon;
    public static Sprite GetEmojiIcon(MapId mapId, CurrencyType type) => CurrencyDatabase.Instance.Get(mapId, type).EmojiIcon;
    public static string GetTimerEmoji(MapId mapId, CurrencyType type) => GetTimerEmojiName(mapId, type).ToEmojiTag();
    public static string GetEmoji(MapId mapId, CurrencyType type) => GetEmojiName(mapId, type).ToEmojiTag();
    public static string GetTimerEmojiName(MapId mapId, CurrencyType type) => GetEmojiName(mapId, type) + TIMER_EMOJI_SUFFIX;
    /// <summary>
    /// Hard currency uses one name for every map. A soft name is built the first time its map is
    /// asked for: map 2 gives "Soft2", and later calls return the cached string. GetTimerEmojiName
    /// then gives "Soft2Timer".
    /// </summary>
    public static string GetEmojiName(MapId mapId, CurrencyType type)
    {
        if (type == CurrencyType.Hard)
        {
            return HardCurrencyToString;
        }

        if (!SoftCurrencyStrings.TryGetValue(mapId, out string mapCode))
        {
            mapCode = SoftCurrencyToString + (int)mapId;
            SoftCurrencyStrings.Add(mapId, mapCode);
        }
        return mapCode;
    }
}
