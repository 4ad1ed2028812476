/*
 * Serialized table of canvas ids and sorting orders, loaded from Resources as a lazy singleton for
 * each generic pairing. It notifies listeners when edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Sorting order of each canvas, loaded once from Resources.
/// </summary>
public class BaseCanvasSortingOrderSettings<TCanvasId, TEntry> : ScriptableObject
    where TEntry : BaseCanvasSortingOrderEntry<TCanvasId>
{
    private const string RESOURCES_PATH = "CanvasSortingOrderSettings";

    private static BaseCanvasSortingOrderSettings<TCanvasId, TEntry> _instance;

    /// <summary>
    /// If the asset is missing, the load returns null. _instance then stays null and the load is
    /// tried again on the next read.
    /// </summary>
    public static BaseCanvasSortingOrderSettings<TCanvasId, TEntry> Instance =>
        _instance ?? (_instance = Resources.Load<BaseCanvasSortingOrderSettings<TCanvasId, TEntry>>(RESOURCES_PATH));

    [SerializeField] private TEntry[] entries;

    public event Action OnChange;

    public int GetSortingOrder(TCanvasId canvasId)
    {
        // The lookup uses default equality and returns the first matching entry, so with duplicate
        // ids the earlier entry wins. No match throws.
        return entries.First(x => EqualityComparer<TCanvasId>.Default.Equals(x.CanvasId, canvasId)).SortingOrder;
    }

    private void OnValidate()
    {
        OnChange?.Invoke();
    }
}
