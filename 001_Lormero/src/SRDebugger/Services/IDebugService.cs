/*
 * Reports whether the debug panel shows, and opens it on a tab.
 */
namespace SRDebugger.Services
{
    public interface IDebugService
    {
        bool IsDebugPanelVisible { get; }

        void ShowDebugPanel(DefaultTabs tab, bool requireEntryCode = true);
    }
}
