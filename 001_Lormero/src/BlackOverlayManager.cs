/*
 * Keeps one shared overlay button directly under the most recently shown popup, using a list of
 * open popups ordered by when they were shown. Hiding a popup moves the overlay under the previous
 * one, or parks and hides it when none remain. A click on the overlay is sent to the top popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One black overlay, kept right behind the popup opened last; a tap on it goes to that popup.
/// </summary>
public class BlackOverlayManager : MonoBehaviour
{
    [SerializeField] private Button overlay;

    private readonly List<OverlayedCloseableUI> popups = new List<OverlayedCloseableUI>();

    private void Awake()
    {
        overlay.onClick.AddListener(HandleOverlayClick);
        overlay.gameObject.SetActive(false);
    }

    public void Show(OverlayedCloseableUI popup)
    {
        // Removing before adding moves an already-shown popup to the top without creating a
        // duplicate entry.
        popups.Remove(popup);
        popups.Add(popup);
        PlaceBehind(popup);
    }

    public void Hide(OverlayedCloseableUI popup)
    {
        popups.Remove(popup);
        // Popups destroyed without calling Hide compare equal to null in Unity and are dropped
        // here.
        popups.RemoveAll(x => x == null);

        if (popups.Count > 0)
        {
            PlaceBehind(popups[popups.Count - 1]);
        }
        else
        {
            // With no popups left, the overlay goes back under this manager so it does not stay
            // inside a popup's hierarchy.
            overlay.transform.SetParent(transform, false);
            overlay.gameObject.SetActive(false);
        }
    }

    private void PlaceBehind(OverlayedCloseableUI popup)
    {
        // Overlay and popup become siblings, each moved to last in that order. This leaves the
        // popup drawn just above the overlay and both above the other siblings.
        overlay.transform.SetParent(popup.transform.parent, false);
        overlay.transform.SetAsLastSibling();
        popup.transform.SetAsLastSibling();
        overlay.gameObject.SetActive(true);
    }

    private void HandleOverlayClick()
    {
        if (popups.Count > 0)
        {
            popups[popups.Count - 1].HandleOverlayClick();
        }
    }
}
