/*
 * Fullscreen attraction screen built on the colored fullscreen base and its inherited tab bar.
 * Initialize must run before Open. It builds the tab list, here the single common-upgrades tab,
 * and registers its id with the tab bar. Open shows the requested tab and closes all the others.
 * It then marks that tab active and opens the screen. Color changes reach both the screen and the
 * common-upgrades tab.
 */
using System;
using System.Linq;
using UnityEngine;

public class MapAttractionUIView : ColoredFullscreenUI
{
    public event Action<AttractionTabId> OnTabChanged;

    public CloseButton CloseButton => closeButton;
    public EpicUpgradeUIView EpicUpgrades => epicUpgrades;
    public MapAttractionCommonUpgradesCollectionUIView CommonUpgradesTabContents => commonUpgradesTabContents;
    public IAttractionTabView[] Tabs { get; private set; }

    [SerializeField] private CloseButton closeButton;

    [SerializeField] private MapAttractionCommonUpgradesCollectionUIView commonUpgradesTabContents;
    [SerializeField] private EpicUpgradeUIView epicUpgrades;

    private IMapSettings mapSettings;

    public void Initialize(IMapSettings mapSettings)
    {
        this.mapSettings = mapSettings;

        Tabs = new IAttractionTabView[]
        {
            CommonUpgradesTabContents,
        };

        // Tab ids are the enum values cast to int, and every later tab-bar call uses the same
        // cast.
        tabs.Setup(Tabs.Select(x => (int) x.Id));
        tabs.OnTabSelected += HandleTabChanged;
    }

    public void Open(AttractionTabId tabToOpen)
    {
        // Tabs is null until Initialize has run.
        foreach (var tab in Tabs)
        {
            if (tab.Id == tabToOpen)
                tab.Open();
            else
                tab.Close();
        }

        tabs.SetTabAsActive((int)tabToOpen);

        base.Open();
    }
    
    public void SetColor(WorkstationId attractionId)
    {
        // Looks up the attraction's configured color and routes it through the override below.
        SetColor(mapSettings.AttractionColors.GetById(attractionId).Color);
    }

    public override void SetColor(FullscreenUIColors color)
    {
        // The base handles the screen itself. The common-upgrades tab is then recolored to match.
        base.SetColor(color);
        CommonUpgradesTabContents.SetColor(color);
    }

    public void HideTab(AttractionTabId tabId) => tabs.HideTab((int)tabId);
    public void ShowTab(AttractionTabId tabId) => tabs.ShowTab((int)tabId);
    public void SetTabInteractable(AttractionTabId tabId, bool interactable) => tabs.SetTabInteractable((int)tabId, interactable);

    private void HandleTabChanged(int selectedTabId) => OnTabChanged.Invoke((AttractionTabId)selectedTabId);
}
