/// <summary>
/// Various button color options
/// </summary>
public enum ButtonColors
{
    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches no color.
    /// </summary>
    Green = 1,
    LightBlue = 2,
    Gray = 3,
    Yellow = 4,
}
