/*
 * Axis-aligned box given by two corners, caching its center and size whenever the corners are set,
 * and used to test and clamp positions.
 */
using UnityEngine;

public class CameraBounds
{
    private Vector3 min;
    private Vector3 max;

    public Vector3 Min => min;
    public Vector3 Max => max;
    public Vector3 Center { get; private set; }
    public bool IsCircle { get; set; }
    public Vector3 Size { get; private set; }

    public void SetMinMax(Vector3 min, Vector3 max)
    {
        Center = (min + max) / 2;
        this.min = min;
        this.max = max;

        Size = max - min;
    }

    public bool Contains(Vector3 position)
    {
        // Containment ignores y and is inclusive on the edges, so a point exactly at max.x counts
        // as inside.
        bool x = position.x < min.x || position.x > max.x;
        bool z = position.z < min.z || position.z > max.z;

        return !(x || z);
    }

    public Vector3 Clamp(Vector3 position)
    {
        // Unlike Contains, clamping also limits y, so a position above the box is pulled down to
        // max.y.
        return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
    }

    public override string ToString()
    {
        return string.Format("Min={0}, Max={1}", min, max);
    }
}
