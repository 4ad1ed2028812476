/*
 * Gathers named colors as static readonly fields: Unity's built-in constants exposed under one
 * class, plus extra shades given as 8-bit RGBA values. All are created once, when the class is
 * first used.
 */
using UnityEngine;

public static class ColorPresets
{
    // Unity pre-defined colors
    public static readonly Color Red = Color.red;
    public static readonly Color Green = Color.green;
    public static readonly Color Blue = Color.blue;
    public static readonly Color White = Color.white;
    public static readonly Color Black = Color.black;
    public static readonly Color Yellow = Color.yellow;
    public static readonly Color Cyan = Color.cyan;
    public static readonly Color Magenta = Color.magenta;

    /// <summary>
    /// Gray and Grey are two spellings of the same Unity constant, so either name works.
    /// </summary>
    public static readonly Color Gray = Color.gray;
    public static readonly Color Grey = Color.grey;

    /// <summary>
    /// Fully transparent black
    /// </summary>
    public static readonly Color Clear = Color.clear;

    /// <summary>
    /// Each Color32 channel is a byte from 0 to 255, and the cast to Color divides it by 255; for
    /// example Tan's 210 becomes about 0.824 and alpha 255 becomes 1, so every preset below is
    /// fully opaque.
    /// </summary>
    public static readonly Color Tan = (Color)new Color32(210, 180, 140, 255);
    public static readonly Color Lime = (Color)new Color32(191, 255, 0, 255);
    public static readonly Color Salmon = (Color)new Color32(250, 128, 114, 255);
    public static readonly Color Periwinkle = (Color)new Color32(204, 204, 255, 255);
    public static readonly Color Guacamole = (Color)new Color32(121, 123, 58, 255);
    public static readonly Color Gold = (Color)new Color32(255, 215, 0, 255);
    public static readonly Color ForestGreen = (Color)new Color32(34, 139, 34, 255);
    public static readonly Color Indigo = (Color)new Color32(75, 0, 130, 255);
    public static readonly Color DeepPink = (Color)new Color32(255, 20, 147, 255);
    public static readonly Color AquaMarine = (Color)new Color32(127, 255, 212, 255);
    public static readonly Color Orange = (Color)new Color32(255, 165, 0, 255);
    public static readonly Color Maroon = (Color)new Color32(128, 0, 0, 255);
    public static readonly Color SaddleBrown = (Color)new Color32(139, 69, 19, 255);
    public static readonly Color MintGreen = (Color)new Color32(152, 255, 152, 255);
}
