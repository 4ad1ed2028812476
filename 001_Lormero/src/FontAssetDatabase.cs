/*
 * Maps a language code to a TextMeshPro font asset and also exposes a separate dynamic fallback
 * font asset.
 */
using System.Linq;

using TMPro;

using UnityEngine;

public class FontAssetDatabase : ResourcesDatabase<FontAssetDatabase>
{
    public TMPro.TMP_FontAsset DynamicFallback => dynamicFallback;

    [SerializeField]
    private FontAssetDatabaseEntry[] database;

    [SerializeField]
    private TMP_FontAsset dynamicFallback;

    /// <summary>
    /// An entry matches when its code appears inside the given code, so "pt" matches "pt-BR". The
    /// first match in array order wins, and null is returned when none match.
    /// </summary>
    public TMP_FontAsset GetByLanguageCode(string languageCode)
    {
        return database.FirstOrDefault(x => languageCode.Contains(x.LanguageCode))?.Font;
    }
}

[System.Serializable]
public class FontAssetDatabaseEntry
{
    public string LanguageCode => languageCode;

    public TMP_FontAsset Font => font;

    [SerializeField]
    private string languageCode;

    [SerializeField]
    private TMP_FontAsset font;
}
