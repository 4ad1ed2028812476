/*
 * Fullscreen entrance window that lists its tab views and shows one of them at a time. Initialize
 * must run before Open, because Open iterates Tabs, which Initialize creates, and Initialize also
 * registers the tab ids with the tab bar. Selections on the tab bar come back as ints and are
 * raised as OnTabChanged.
 */
using System;
using System.Linq;
using UnityEngine;

public class MapEntranceUIView : ColoredFullscreenUI
{
    public event Action<EntranceTabId> OnTabChanged;

    public CloseButton CloseButton => closeButton;
    public EpicUpgradeUIView EpicUpgrades => epicUpgrades;
    public MapEntranceCommonUpgradeUIView CommonUpgradesTabContents => commonUpgradesTabContents;
    public ProductionMultiplierUIElement ProductionMultiplier => productionMultiplier;
    public IEntranceTabView[] Tabs { get; private set; }

    [SerializeField] private CloseButton closeButton;
    [SerializeField] private MapEntranceCommonUpgradeUIView commonUpgradesTabContents;
    [SerializeField] private EpicUpgradeUIView epicUpgrades;
    [SerializeField] private ProductionMultiplierUIElement productionMultiplier;

    public void Initialize()
    {
        Tabs = new IEntranceTabView[]
        {
            CommonUpgradesTabContents,
        };

        tabs.Setup(Tabs.Select(x => (int)x.Id));
        tabs.OnTabSelected += HandleTabChanged;
    }

    public void Open(EntranceTabId tabToOpen)
    {
        foreach (var tab in Tabs)
        {
            // Every tab except the requested one is closed, so only one tab stays visible; an id
            // that is not in Tabs closes them all.
            if (tab.Id == tabToOpen)
                tab.Open();
            else
                tab.Close();
        }

        tabs.SetTabAsActive((int)tabToOpen);
        base.Open();
    }

    private void HandleTabChanged(int selectedTabId) => OnTabChanged?.Invoke((EntranceTabId)selectedTabId);
}
