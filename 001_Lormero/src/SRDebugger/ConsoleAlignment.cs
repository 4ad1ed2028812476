/*
 * Docked console position: Top (0) or Bottom (1).
 */
namespace SRDebugger
{
    public enum ConsoleAlignment
    {
        Top,
        Bottom
    }
}
