/*
 * Fullscreen quest screen that owns the tab contents and forwards calls to the base class's tabs
 * control. Initialize must run before Open, because it builds the Tabs array, registers the tab
 * ids with the control and subscribes to tab selection. Open then opens the requested tab, closes
 * the others, marks it active and opens the screen itself.
 */
using System;
using System.Linq;
using UnityEngine;

public class QuestUIView : ColoredFullscreenUI
{
    public event Action<QuestTabId> OnTabChanged;

    [SerializeField] private CloseButton closeButton;
    [SerializeField] private QuestTabUIView questTabContents;

    public CloseButton CloseButton => closeButton;

    public QuestTabUIView QuestTabContents => questTabContents;

    public IQuestTabView[] Tabs { get; private set; }

    public void Initialize()
    {
        Tabs = new IQuestTabView[] { QuestTabContents };

        tabs.Setup(Tabs.Select(x => (int)x.Id));
        tabs.OnTabSelected += HandleTabChanged;
    }

    public void Open(QuestTabId tabToOpen)
    {
        foreach (IQuestTabView tab in Tabs)
        {
            if (tab.Id == tabToOpen)
            {
                tab.Open();
            }
            else
            {
                tab.Close();
            }
        }

        tabs.SetTabAsActive((int)tabToOpen);

        base.Open();
    }

    public void HideTab(QuestTabId tabId)
    {
        tabs.HideTab((int)tabId);
    }

    public void ShowTab(QuestTabId tabId)
    {
        tabs.ShowTab((int)tabId);
    }

    public void SetTabInteractable(QuestTabId tabId, bool interactable)
    {
        tabs.SetTabInteractable((int)tabId, interactable);
    }

    public void ResetScroll()
    {
        questTabContents.ResetScroll();
    }

    public void SetEpicNotificationActive(bool available)
    {
        tabs.GetTabById((int)(QuestTabId.EpicUpgrades)).SetNotificationActive(available);
    }

    private void HandleTabChanged(int selectedTabId)
    {
        // The control reports plain int ids; casting back relies on the ids registered in
        // Initialize being QuestTabId values.
        OnTabChanged((QuestTabId)selectedTabId);
    }
}
