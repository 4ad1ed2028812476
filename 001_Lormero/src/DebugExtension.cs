/*
 * Scene debugging helpers that draw lines or gizmos for points and boxes.
 */
using UnityEngine;

/// <summary>
/// Debug drawing of points and bounds in the scene view.
/// </summary>
public static class DebugExtension
{
    public static void DebugPoint(Vector3 position, Color color, float scale, float duration, bool depthTest)
    {
        // The three lines cross at the position, each as long as the scale: a scale of 2 gives
        // lines from -1 to +1 on each axis.
        var half = scale * 0.5f;
        Debug.DrawLine(position - Vector3.up * half, position + Vector3.up * half, color, duration, depthTest);
        Debug.DrawLine(position - Vector3.right * half, position + Vector3.right * half, color, duration, depthTest);
        Debug.DrawLine(position - Vector3.forward * half, position + Vector3.forward * half, color, duration, depthTest);
    }

    /// <summary>
    /// Draws the twelve edges of the box.
    /// </summary>
    public static void DebugBounds(Bounds bounds, Color color)
    {
        var min = bounds.min;
        var max = bounds.max;
        // Corner bits pick max over min for x (1), y (2) and z (4). An edge is drawn from each
        // corner to the corner with one clear bit set, so each of the 12 edges is drawn once. For
        // example, corner 0 joins 1, 2 and 4, and corner 7 draws nothing.
        for (int corner = 0; corner < 8; corner++)
        {
            for (int axis = 1; axis < 8; axis <<= 1)
            {
                if ((corner & axis) == 0)
                {
                    Debug.DrawLine(Corner(min, max, corner), Corner(min, max, corner | axis), color);
                }
            }
        }
    }

    /// <summary>
    /// Gizmos only draw when called from a gizmo callback such as OnDrawGizmos.
    /// </summary>
    public static void DrawBounds(Bounds bounds, Color color)
    {
        Gizmos.color = color;
        Gizmos.DrawWireCube(bounds.center, bounds.size);
    }

    private static Vector3 Corner(Vector3 min, Vector3 max, int corner) => new Vector3(
        (corner & 1) == 0 ? min.x : max.x,
        (corner & 2) == 0 ? min.y : max.y,
        (corner & 4) == 0 ? min.z : max.z);
}
