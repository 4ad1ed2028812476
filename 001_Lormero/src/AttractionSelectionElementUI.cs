/*
 * Shows one slot of the attraction selector in one of three states: selected, inactive or locked.
 * It switches between them by toggling three images. The owner calls Setup to bind an id, then
 * SetColors to tint the images. It then calls EvaluateState with whether that id is the current
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttractionSelectionElementUI : MonoBehaviour
{
    [SerializeField] private Image selectedState;
    [SerializeField] private Image inactiveState;
    [SerializeField] private Image lockedState;

    public WorkstationId Id { get; private set; }

    public void Setup(WorkstationId id)
    {
        Id = id;
    }

    /// <summary>
    /// Only the inactive and locked images are tinted. The selected image keeps its own color.
    /// </summary>
    public void SetColors(Color unlockedSelection, Color lockedSelection)
    {
        inactiveState.color = unlockedSelection;
        lockedState.color = lockedSelection;
    }

    /// <summary>
    /// An element set up with Invalid is shown locked whatever the selection is.
    /// </summary>
    public void EvaluateState(bool selected)
    {
        // Invalid arises from ElementAtOrDefault when there are fewer attractions than slots.
        if (Id == WorkstationId.Invalid)
        {
            SetLocked();
            return;
        }

        if (selected)
        {
            SetSelected();
        }
        else
        {
            SetInactive();
        }
    }

    /// <summary>
    /// Each Set method writes all three images, so exactly one is active and the result never
    /// depends on the previous state.
    /// </summary>
    private void SetSelected()
    {
        selectedState.SetActive(true);
        inactiveState.SetActive(false);
        lockedState.SetActive(false);
    }

    private void SetInactive()
    {
        selectedState.SetActive(false);
        inactiveState.SetActive(true);
        lockedState.SetActive(false);
    }

    private void SetLocked()
    {
        selectedState.SetActive(false);
        inactiveState.SetActive(false);
        lockedState.SetActive(true);
    }
}
