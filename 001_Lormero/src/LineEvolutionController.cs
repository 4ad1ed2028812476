/*
 * Picks the shortest queue-line mesh that is long enough for the attraction's current queue. The
 * constructor starts loading the QueueDataCollection resource asynchronously; until it arrives,
 * EvaluateMesh does nothing, and on arrival the mesh is evaluated once. After that, queue upgrades
 * and the attraction being built trigger re-evaluation.
 */
using UnityEngine;

public class LineEvolutionController : MeshEvolutionController
{
    private readonly IMapAttractionModel model;
    private readonly float queueSpacing;
    private QueueDataCollection dataCollection;

    protected override int CurrentIndex
    {
        get
        {
            if (!model.IsEntityBuilt)
            {
                return 0;
            }

            // Required length, for example a queue size of 10 with spacing 0.5 needs 5 units.
            var lengthPerSlot = model.CurrentQueueSize * queueSpacing;
            var assetPaths = progress.GetAssetPaths();

            // Returns the first path, in the order progress lists them, whose queue data is at
            // least that long; paths with no queue data are skipped.
            for (int i = 0; i < assetPaths.Length; i++)
            {
                QueueData queueData;
                if (dataCollection.TryGetQueueData(assetPaths[i], out queueData))
                {
                    if (queueData.Length >= lengthPerSlot)
                    {
                        return i;
                    }
                }
            }
            // Reached when no mesh is long enough, so a queue larger than every mesh raises here
            // instead of showing a line that is too short.
            throw new System.InvalidOperationException($"No queue mesh is big enough for {model.CurrentQueueSize} guests");
        }
    }

    public LineEvolutionController(IMapAttractionModel model, LineManagerView view, float queueSpacing) : base(view)
    {
        this.model = model;
        this.queueSpacing = queueSpacing;
        Resources.LoadAsync<QueueDataCollection>("QueueDataCollection").completed += OnQueueDataCollectionReady;
    }

    private void OnQueueDataCollectionReady(AsyncOperation operation)
    {
        // Removed because the load completes only once.
        operation.completed -= OnQueueDataCollectionReady;
        dataCollection = (QueueDataCollection)(operation as ResourceRequest).asset;
        EvaluateMesh();
    }

    protected override void EvaluateMesh()
    {
        // Any evaluation before the resource loads is dropped, since CurrentIndex reads
        // dataCollection; OnQueueDataCollectionReady evaluates again once it is set.
        if (dataCollection == null)
        {
            return;
        }

        base.EvaluateMesh();
    }

    protected override void AddListeners()
    {
        model.OnQueueUpgrade += EvaluateMesh;
        model.OnAttractionBuilt += EvaluateMesh;
    }

    protected override void RemoveListeners()
    {
        model.OnQueueUpgrade -= EvaluateMesh;
        model.OnAttractionBuilt -= EvaluateMesh;
    }
}
