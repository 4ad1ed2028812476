/*
 * Mesh-replaceable holder of a queue view and an exit line. On each mesh change it finds both
 * views in the new mesh and gives them the same path texture.
 */
using UnityEngine;

public class LineManagerView : BaseMeshReplaceable
{
    public QueueView QueueView { get; set; }
    public ExitLineView ExitLineView { get; set; }

    [SerializeField] private GameObject lineEndPrefab;
    [SerializeField] private Texture2D queuePathTexture; // This is here used to keep the queue and exit path texture synched.

    private void Awake()
    {
        // The serialized prefab is replaced by a hidden instance parented here. That one end
        // indicator is reused across mesh swaps and handed to each new queue view.
        lineEndPrefab = Instantiate(lineEndPrefab, this.transform);
        lineEndPrefab.SetActive(false);
    }

    protected override void HandleMeshChange(GameObject mesh)
    {
        // Both lookups run on every swap. A view missing from the new mesh leaves its property
        // null.
        QueueView = mesh.GetComponentInChildren<QueueView>();
        if (QueueView != null)
        {
            QueueView.Setup(lineEndPrefab);
            QueueView.SetPathTexture(queuePathTexture);
        }

        ExitLineView = mesh.GetComponentInChildren<ExitLineView>();
        if (ExitLineView != null)
        {
            ExitLineView.SetPathTexture(queuePathTexture);
        }
    }
}
