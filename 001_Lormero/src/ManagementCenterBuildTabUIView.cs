/*
 * Fills the container with one element per UnlockableEntityVisualData and forwards each element's
 * click as OnUnlockableEntityClick with its WorkstationId. Initialize first destroys the elements
 * from any earlier call, so it can run again with a new list. Open and Close toggle the tab's
 * GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build tab of the management centre: one element per stadium of the map, rebuilt on each
/// Initialize since the view is kept when the map changes.
/// </summary>
public class ManagementCenterBuildTabUIView : MonoBehaviour, IManagementCenterTabView
{
    [SerializeField] private AttractionUnlockableElementUI unlockablePrefab;
    [SerializeField] private Transform unlockablesContainer;
    [SerializeField] private ScrollRect scrollRect;

    public event Action<WorkstationId> OnUnlockableEntityClick;

    public ManagementCenterTabId Id => ManagementCenterTabId.Build;
    public List<AttractionUnlockableElementUI> UnlockableUIs { get; } = new List<AttractionUnlockableElementUI>();

    public void Initialize(UnlockableEntityVisualData[] entities)
    {
        foreach (AttractionUnlockableElementUI unlockableUI in UnlockableUIs)
        {
            // Unity defers Destroy to the end of the frame, but the list is cleared right after,
            // so UnlockableUIs no longer reaches the old elements.
            Destroy(unlockableUI.gameObject);
        }

        UnlockableUIs.Clear();

        foreach (UnlockableEntityVisualData entity in entities)
        {
            AttractionUnlockableElementUI unlockableUI = Instantiate(unlockablePrefab, unlockablesContainer);
            unlockableUI.Setup(entity);
            unlockableUI.OnClick += RaiseUnlockableEntityClick;
            UnlockableUIs.Add(unlockableUI);
        }
    }

    public void Open() => this.SetActive(true);
    public void Close() => this.SetActive(false);
    /// <summary>
    /// A vertical normalized position of 1 is the top of the scroll.
    /// </summary>
    public void ResetScroll() => scrollRect.verticalNormalizedPosition = 1f;

    private void RaiseUnlockableEntityClick(WorkstationId id) => OnUnlockableEntityClick?.Invoke(id);
}
