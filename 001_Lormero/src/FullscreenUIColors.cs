/// <summary>
/// Twelve colors numbered 1 to 12; the default value 0 names none of them.
/// </summary>
public enum FullscreenUIColors
{
    Blue = 1,
    Green = 2,
    Gray = 3,
    Orange = 4,
    PinkRed = 5,
    Yellow = 6,
    LightBlue = 7,
    Pink = 8,
    Purple = 9,
    Turquoise = 10,
    Red = 11,
    NavyBlue = 12
}
