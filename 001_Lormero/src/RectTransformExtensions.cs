/*
 * Measures a RectTransform in world units, either from the pivot to each edge or as single world
 * corners.
 */
using UnityEngine;

/// <summary>
/// Extents are the world distances from the pivot to each edge.
/// </summary>
public static class RectTransformExtensions
{
    /// <summary>
    /// With a height of 100, pivot.y at 0.25 and a y scale of 2, the top extent is 100 × 0.75 × 2 =
    /// 150 and the bottom extent is 50.
    /// </summary>
    public static float GetTopExtent(this RectTransform rect) => rect.rect.height * (1f - rect.pivot.y) * rect.lossyScale.y;
    public static float GetBottomExtent(this RectTransform rect) => rect.rect.height * rect.pivot.y * rect.lossyScale.y;
    public static float GetLeftExtent(this RectTransform rect) => rect.rect.width * rect.pivot.x * rect.lossyScale.x;
    public static float GetRightExtent(this RectTransform rect) => rect.rect.width * (1f - rect.pivot.x) * rect.lossyScale.x;

    /// <summary>
    /// GetWorldCorners fills the corners in the order bottom-left, top-left, top-right,
    /// bottom-right, so index 2 is top-right and index 3 is bottom-right.
    /// </summary>
    public static Vector3 GetTopRightWorldCorner(this RectTransform rect) => GetWorldCorner(rect, 2);
    public static Vector3 GetBottomRightWorldCorner(this RectTransform rect) => GetWorldCorner(rect, 3);

    private static Vector3 GetWorldCorner(RectTransform rect, int index)
    {
        var corners = new Vector3[4];
        rect.GetWorldCorners(corners);
        return corners[index];
    }
}
