/*
 * UI styling for one currency type: glow color, icons, button colors and font material.
 */
using UnityEngine;

public interface ICurrencyUIInfo
{
    CurrencyType CurrencyType { get; }
    Color GlowColor { get; }
    Sprite EmojiIcon { get; }
    ButtonColors ButtonColor { get; }
    Material FontMaterial { get; }
    Sprite HighQualityIcon { get; }
    Sprite AlternativeIcon { get; }
}
