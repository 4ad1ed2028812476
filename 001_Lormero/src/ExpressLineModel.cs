/*
 * Express line that walks an entity along its path from head to tail and raises OnEntityReached
 * when the entity reports arrival.
 */
using System;
using UnityEngine;

public class ExpressLineModel : BaseLineModel
{
    public event Action<IQueueableEntity> OnEntityReached;

    public override Vector3 EntrancePosition => linePath.HeadPosition;
    public override Vector3 ExitPosition => linePath.TailPosition;

    public ExpressLineModel() : base(new LinePath())
    {
    }

    public void Transport(IQueueableEntity entity)
    {
        // Subscribes before FollowPath so an arrival reported during that call is still caught;
        // the handler removes itself, so each Transport yields a single event.
        entity.OnQueueDestinationReached += OnDestinationReached;
        entity.FollowPath(linePath.GetPathToTail(), 0);
    }

    private void OnDestinationReached(IQueueableEntity entity)
    {
        entity.OnQueueDestinationReached -= OnDestinationReached;
        OnEntityReached?.Invoke(entity);
    }
}
