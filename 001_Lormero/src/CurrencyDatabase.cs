/*
 * Looks up a currency's UI look (icons, glow and button colors, font material) in an
 * inspector-filled array. Get picks the lookup key from the currency type, and each lookup returns
 * the first matching entry.
 */
using System.Linq;

using UnityEngine;

public class CurrencyDatabase : ResourcesDatabase<CurrencyDatabase>
{
    [SerializeField]
    private CurrencyUIInfo[] database;

    /// <summary>
    /// Returns the first entry for the map whatever its currency type, so array order decides ties.
    /// First throws InvalidOperationException when no entry has that map, and GetByType does the
    /// same for an unknown type.
    /// </summary>
    public ICurrencyUIInfo GetByMap(MapId map)
    {
        return database.First(x => x.MapId == map);
    }

    public ICurrencyUIInfo GetByType(CurrencyType currencyType)
    {
        return database.First(x => x.CurrencyType == currencyType);
    }

    public ICurrencyUIInfo Get(MapId map, CurrencyType currencyType)
    {
        // Soft currency is resolved per map; every other type by type alone, ignoring the map.
        return currencyType == CurrencyType.Soft ? GetByMap(map) : GetByType(currencyType);
    }
}

/// <summary>
/// Inspector-edited record whose serialized fields are exposed as read-only properties; EmojiIcon
/// is backed by the icon field.
/// </summary>
[System.Serializable]
public class CurrencyUIInfo : ICurrencyUIInfo
{
    public MapId MapId => mapId;

    public Color GlowColor => glowColor;

    public CurrencyType CurrencyType => currencyType;

    public Sprite EmojiIcon => icon;

    public ButtonColors ButtonColor => buttonColor;

    public Material FontMaterial => fontMaterial;

    public Sprite HighQualityIcon => highQualityIcon;

    public Sprite AlternativeIcon => alternativeIcon;

    [SerializeField]
    private MapId mapId;

    [SerializeField]
    private CurrencyType currencyType;

    [SerializeField]
    private Sprite icon;

    [SerializeField]
    private ButtonColors buttonColor;

    [SerializeField]
    private Color glowColor;

    [SerializeField]
    private Material fontMaterial;

    [SerializeField]
    private Sprite highQualityIcon;

    [SerializeField]
    private Sprite alternativeIcon;
}
