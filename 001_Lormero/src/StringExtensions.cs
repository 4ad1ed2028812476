/*
 * String helpers: localize a term, straighten curly quotes, and wrap text in rich-text color or
 * sprite tags.
 */
using I2.Loc;
using UnityEngine;

public static class StringExtensions
{
    public static string Localize(this string term) => LocalizationManager.GetTranslation(term);

    /// <summary>
    /// Curly quotes become straight ones, which every font has.
    /// </summary>
    public static string SanitizeQuotes(this string text) =>
        text.Replace('\u201C', '"').Replace('\u201D', '"').Replace('\u2018', '\'').Replace('\u2019', '\'');

    /// <summary>
    /// ToHtmlStringRGB leaves out alpha, so the color tag always has six hex digits.
    /// </summary>
    public static string ToColor(this string text, Color color) => $"<color=#{ColorUtility.ToHtmlStringRGB(color)}>{text}</color>";

    public static string ToEmojiTag(this string spriteName) => $"<sprite name={spriteName}>";
}
