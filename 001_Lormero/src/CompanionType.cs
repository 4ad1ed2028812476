/// <summary>
/// Four companion kinds: big, small, and two custom small variants.
/// </summary>
public enum CompanionType
{
    Big,
    Small,
    SmallCustom,
    SmallCustomAngry
}
