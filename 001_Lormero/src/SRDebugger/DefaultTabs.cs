/*
 * Debug panel tab ids, SystemInformation 0 through BugReporter 4, in declaration order.
 */
namespace SRDebugger
{
    public enum DefaultTabs
    {
        SystemInformation = 0,
        Options,
        Console,
        Profiler,
        BugReporter
    }
}
