/*
 * Base class for swapping an entity's mesh by evolution stage. A subclass supplies CurrentIndex
 * and its own listeners. The matching prefab path from the view's Evolution mapper is then loaded
 * asynchronously from Resources and instantiated under the view's transform. Initialize must run
 * before any mesh is evaluated. Each load is wrapped in an IndexedOperation, which is kept in a
 * list until it completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class MeshEvolutionController : IDisposable
{
    protected ResourcesMapper progress;
    protected int lastIndex;
    protected int previousIndex = -1;

    private readonly IMeshReplaceable view;
    private readonly List<IndexedOperation> operations = new List<IndexedOperation>(2);

    protected abstract int CurrentIndex { get; }


    public MeshEvolutionController(IMeshReplaceable view)
    {
        this.view = view;
    }

    public void Initialize()
    {
        progress = view.Evolution;
        lastIndex = progress.GetAssetPaths().Length - 1;

        AddListeners();
        EvaluateMesh();
    }

    protected abstract void AddListeners();
    protected abstract void RemoveListeners();

    protected virtual void EvaluateMesh()
    {
        // Skips work before Initialize and when the stage has not changed since the last load.
        if (progress == null || previousIndex == CurrentIndex) return;
        RefreshMesh();
    }

    public void RefreshMesh()
    {
        string assetPath = progress.GetAssetPaths().ElementAtOrLast(CurrentIndex);
        // Recorded before the load finishes, so further evaluations at the same index start no new
        // load.
        previousIndex = CurrentIndex;
        IndexedOperation instantiationOperation = new IndexedOperation(CurrentIndex, Resources.LoadAsync<GameObject>(assetPath));
        operations.Add(instantiationOperation);
        instantiationOperation.OnOperationComplete += OnMeshInstantiated;
        instantiationOperation.Evaluate();
    }

    private void OnMeshInstantiated(IndexedOperation op)
    {
        op.OnOperationComplete -= OnMeshInstantiated;
        operations.Remove(op);
        // The loaded asset is cast to GameObject and instantiated as a child of the view's
        // transform, then handed to ReplaceMesh.
        view.ReplaceMesh(UnityEngine.Object.Instantiate((GameObject)op.Op.asset, view.Transform));
    }

    public void Dispose()
    {
        RemoveListeners();
        operations.Clear();
    }

    private class IndexedOperation
    {
        public event Action<IndexedOperation> OnOperationComplete;

        public readonly int Index;
        public readonly ResourceRequest Op;

        public IndexedOperation(int index, ResourceRequest op)
        {
            this.Index = index;
            this.Op = op;
            
            Op.completed += HandleOperationCompleted;
        }

        public void Evaluate()
        {
            // Raises completion immediately when the request is already done.
            if (Op.isDone)
            {
                HandleOperationCompleted(Op);
            }
        }

        private void HandleOperationCompleted(AsyncOperation _)
        {
            Op.completed -= HandleOperationCompleted;
            OnOperationComplete?.Invoke(this);
        }
    }
}
