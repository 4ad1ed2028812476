/// <summary>
/// Two currency kinds, soft (0) and hard (1); soft is the default value.
/// </summary>
public enum CurrencyType
{
    Soft,
    Hard
}
