/*
 * Forces override sorting on the attached canvas and sets its order from the shared settings asset
 * for this object's canvas id. The order is set again when the id changes or the asset is edited.
 */
using UnityEngine;

/// <summary>
/// Keeps the canvas on this object at the sorting order the settings give its canvas id.
/// </summary>
[RequireComponent(typeof(Canvas))]
public abstract class BaseCanvasSortingOrder<TCanvasId, TEntry> : MonoBehaviour
    where TEntry : BaseCanvasSortingOrderEntry<TCanvasId>
{
    [SerializeField] private TCanvasId canvasId;

    private Canvas canvas;

    private static BaseCanvasSortingOrderSettings<TCanvasId, TEntry> Settings => BaseCanvasSortingOrderSettings<TCanvasId, TEntry>.Instance;

    public TCanvasId CanvasId
    {
        get => canvasId;
        set
        {
            canvasId = value;
            UpdateSortingOrder();
        }
    }

    private void Awake()
    {
        // OnChange comes from the settings' OnValidate, so inspector edits are applied to live
        // canvases.
        Settings.OnChange += UpdateSortingOrder;
        UpdateSortingOrder();
    }

    private void UpdateSortingOrder()
    {
        // The canvas is fetched lazily because the CanvasId setter may run before Awake.
        if (canvas == null)
        {
            canvas = GetComponent<Canvas>();
        }

        canvas.overrideSorting = true;
        // The lookup throws when the settings have no entry for this id.
        canvas.sortingOrder = Settings.GetSortingOrder(canvasId);
    }

    private void OnDestroy()
    {
        // Unsubscribes because the settings asset outlives this component.
        Settings.OnChange -= UpdateSortingOrder;
    }
}
