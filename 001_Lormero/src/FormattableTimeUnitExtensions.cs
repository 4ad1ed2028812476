/// <summary>
/// Contains returns true when source and flags share any set bit, not necessarily all of them.
/// </summary>
public static class FormattableTimeUnitExtensions
{
    public static bool Contains(this TimeFormatterUnit source, TimeFormatterUnit flags)
    {
        return (source & flags) != 0;
    }
}
