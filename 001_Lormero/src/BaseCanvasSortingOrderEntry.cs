/*
 * Serialized pairing of a canvas id with the sorting order its canvas receives. Both values are
 * read-only at runtime.
 */
using System;
using UnityEngine;

[Serializable]
public class BaseCanvasSortingOrderEntry<TCanvasId>
{
    [SerializeField] private TCanvasId canvasId;
    [SerializeField] private int sortingOrder;

    public TCanvasId CanvasId => canvasId;
    public int SortingOrder => sortingOrder;
}
