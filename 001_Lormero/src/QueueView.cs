/*
 * Queue line view, also run in the editor. Its length is read from the paired watcher component.
 */
using UnityEngine;

[ExecuteAlways]
[RequireComponent(typeof(QueueViewDatabaseWatcher))]
public class QueueView : BaseParticleLineView
{
    public float Length => watcher.Length;

    [SerializeField] private MeshRenderer queueMesh;
    [SerializeField] private QueueViewDatabaseWatcher watcher;

    [SerializeField] private MeshFilter path;

    private GameObject queueEndIndicator;

    /// <summary>
    /// The given indicator is shared and is only repositioned here, never created or destroyed.
    /// </summary>
    public void Setup(GameObject indicator)
    {
        queueEndIndicator = indicator;
    }

    public void SetQueueFill(float fillRatio)
    {
        // The texture offset slides from 0.5 when empty to -0.5 when full. For example, a ratio of
        // 0.25 gives 0.25. Lerp clamps the ratio to 0..1.
        var queueFill = new Vector2(Mathf.Lerp(0.5f, -0.5f, fillRatio), 0);
        queueMesh.material.SetTextureOffset("_BaseMap", queueFill);
    }

    public void SetQueueEnd(Vector3 position, Quaternion rotation)
    {
        queueEndIndicator.transform.position = position;
        queueEndIndicator.transform.rotation = rotation;
        // Setup must have supplied the indicator before this is called.
        queueEndIndicator.SetActive(true);
    }

    public void SetPathTexture(Texture2D texture)
    {
        queueMesh.material.SetTexture("_BaseMap", texture);
    }
}
