// Stands in for SRDebugger's debug service (no panel is drawn): showing the panel records that it is visible and
// logs it. It lives beside the tree's SRDebugger files because its interface takes the tree's DefaultTabs.
using SRF.Service;
using UnityEngine;

namespace SRDebugger.Services.Implementation
{
    [Service(typeof(IDebugService))]
    public class SRDebugService : IDebugService
    {
        public bool IsDebugPanelVisible { get; private set; }

        public void ShowDebugPanel(DefaultTabs tab, bool requireEntryCode = true)
        {
            IsDebugPanelVisible = true;
            Debug.Log($"SRDebugger: debug panel shown on the {tab} tab.");
        }
    }
}
