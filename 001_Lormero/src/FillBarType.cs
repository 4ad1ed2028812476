/// <summary>
/// Two fill bar modes numbered from 1, so the default value 0 matches neither.
/// </summary>
public enum FillBarType
{
    SpriteSwap = 1,
    ColorSwap = 2
}
