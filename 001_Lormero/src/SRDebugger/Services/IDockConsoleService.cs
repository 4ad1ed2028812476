/*
 * Settable visibility, expansion and top or bottom alignment for the docked console.
 */
namespace SRDebugger.Services
{

    public interface IDockConsoleService
    {
        bool IsVisible { get; set; }
        bool IsExpanded { get; set; }

        ConsoleAlignment Alignment { get; set; }
    }
}
