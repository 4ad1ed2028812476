/*
 * Callback type receiving the console service whose contents were updated.
 */
namespace SRDebugger.Services
{
    public delegate void ConsoleUpdatedEventHandler(IConsoleService console);
}
