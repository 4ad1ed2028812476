/*
 * Extension that is true when source shares any set bit with flags.
 */
using static AnalyticsManager;

internal static class AnalyticsExtensions
{
    public static bool Contains(this AnalyticsManager.Analytics source, AnalyticsManager.Analytics flags)
    {
        return ((source & flags) != 0);
    }
}
