/*
 * Builds a CameraBounds from two scene transforms that mark opposite corners, and draws it as a
 * gizmo in the editor. Assigning either corner through its property rebuilds the bounds once both
 * are set. RefreshBounds reads both transforms' current world positions, so it needs both to be
 * non-null.
 */
using UnityEngine;

public class CameraBoundsManager : MonoBehaviour
{
    public CameraBounds SafeArea { get; } = new CameraBounds();
    [SerializeField] Transform safeBottom;
    [SerializeField] Transform safeTop;

    private const int SIZE = 4;

    public Transform SafeBottom { get { return safeBottom; } set { safeBottom = value; 
            if (safeTop != null && value != null)
            {
                RefreshBounds();
            }
        } }
    public Transform SafeTop { get { return safeTop; } set { safeTop = value; 
            if (safeBottom != null && value != null)
            {
                RefreshBounds();
            }
        } }

    public void RefreshBounds()
    {
        var safeBottomCorner = safeBottom.position;
        var safeTopCorner = safeTop.position;

        GetCorners(ref safeBottomCorner, ref safeTopCorner);


        SafeArea.SetMinMax(safeBottomCorner, safeTopCorner);

    }

    void OnDrawGizmos()
    {
        // Gizmo drawing also refreshes the bounds, so moving the corner transforms in the editor
        // keeps them current.
        if (safeBottom == null || safeTop == null)
        {
            return;
        }
        RefreshBounds();
        Gizmos.color = Color.white;
        DrawBounds(SafeArea, Color.white);
    }

    private void DrawBounds(CameraBounds bounds, Color color)
    {
        DebugExtension.DrawBounds(new Bounds(bounds.Center, bounds.Size), color);
    }

    private void GetCorners(ref Vector3 bottomLeft, ref Vector3 topRight)
    {
        // Only x is ordered, by swapping the components when the top corner lies left of the
        // bottom one; y and z are used as given, so safeTop must hold the larger z.
        if (topRight.x < bottomLeft.x)
        {
            var temp = topRight.x;
            topRight.x = bottomLeft.x;
            bottomLeft.x = temp;
        }
    }
}
