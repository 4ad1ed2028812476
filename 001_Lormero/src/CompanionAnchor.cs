/// <summary>
/// Seven screen anchors; the left side has an extra upper-mid position that the right lacks.
/// </summary>
public enum CompanionAnchor
{
    TopLeft,
    UpperMidLeft,
    MidLeft,
    BotLeft,
    TopRight,
    MidRight,
    BotRight
}
