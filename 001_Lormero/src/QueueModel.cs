/*
 * Generic FIFO queue of entities laid out along a QueuePath: entities join at the tail,
 * EntrancePosition, and leave from the head, ExitPosition. Each entity is wrapped with its
 * assigned slot index and a moving flag. Each arrival event checks the entity's real index and
 * sends it forward if entities ahead have left. Dequeuing takes only as many entities as have
 * arrived, and the rest move up at once or when the caller repositions them. New waypoints snap
 * every entity to its slot.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class QueueModel<TEntity> : BaseLineModel, ICollection, IQueueModel<TEntity> where TEntity : IQueueableEntity
{
    /// <summary>
    /// CurrentPosition -1 means no slot is assigned yet; MoveEntity hands it to GetPath as the
    /// previous slot on the first move.
    /// </summary>
    private class EnqueuedEntity
    {
        public readonly TEntity Entity;
        public bool Moving = false;
        public int CurrentPosition = -1;

        public EnqueuedEntity(TEntity entity)
        {
            Entity = entity;
        }
    }

    /// <summary>
    /// Yields the unwrapped entities in queue order, front first; Dispose has nothing to release.
    /// </summary>
    private readonly struct Enumerator : IEnumerator<TEntity>
    {
        private readonly IEnumerator<EnqueuedEntity> enumerator;
        public TEntity Current => enumerator.Current.Entity;
        object IEnumerator.Current => enumerator.Current.Entity;

        public Enumerator(Queue<EnqueuedEntity> entities)
        {
            enumerator = entities.GetEnumerator();
        }

        public bool MoveNext()
        {
            return enumerator.MoveNext();
        }

        public void Reset()
        {
            enumerator.Reset();
        }

        public void Dispose()
        {
        }
    }

    public event System.Action<int> OnCapacityChange;
    public event System.Action OnEntityReady;

    protected readonly IQueuePath path;

    public override Vector3 EntrancePosition => path.TailPosition;
    public override Vector3 ExitPosition => path.HeadPosition;
    /// <summary>
    /// Virtual so that subclasses can add reserved slots, and HasSlots follows any such override.
    /// </summary>
    public virtual int Count => queue.Count;
    public bool HasSlots => Count < Capacity;
    /// <summary>
    /// Counts every entity whose HasReachedDestination is true, wherever it stands in the queue.
    /// </summary>
    public int EntitiesReady => queue.Count(x => x.Entity.HasReachedDestination);
    public float Spacing => path.Spacing;

    private int capacity;
    public int Capacity
    {
        get => capacity;
        // Raises OnCapacityChange on every assignment, even when the value is the same.
        set
        {
            capacity = value;
            OnCapacityChange?.Invoke(value);
        }
    }

    private readonly Queue<EnqueuedEntity> queue;

    bool ICollection.IsSynchronized => false;
    object ICollection.SyncRoot { get; }

    public QueueModel(float entityRadius) : base(new QueuePath(entityRadius))
    {
        // The cast holds because the constructor passes a new QueuePath to the base.
        path = (IQueuePath)linePath;
        queue = new Queue<EnqueuedEntity>();
    }

    /// <summary>
    /// Copies the unwrapped entities, not the internal wrappers.
    /// </summary>
    void ICollection.CopyTo(System.Array array, int index) => queue.Select(x => x.Entity).ToArray().CopyTo(array, index);

    public override void SetWaypoints(IPathWaypoint[] waypoints)
    {
        base.SetWaypoints(waypoints);

        // Walks in progress are abandoned: each entity is marked as not moving and placed at the
        // first point of a zero-length path to its slot.
        foreach (var entry in queue.ToList())
        {
            entry.Moving = false;
            entry.Entity.SetPosition(path.GetPath(entry.CurrentPosition, entry.CurrentPosition)[0]);
        }
    }

    public virtual bool Enqueue(TEntity entity, bool forceDestinationReached = false)
    {
        // Checks the raw number of entries, not Count, so reserved slots added by a subclass don't
        // block the arriving entity.
        if (queue.Count >= capacity)
        {
            return false;
        }

        // The index the new entity will hold, which is also the last slot.
        var previousPosition = queue.Count;

        var wrappedEntity = new EnqueuedEntity(entity);
        queue.Enqueue(wrappedEntity);

        var entityRef = wrappedEntity.Entity;
        entityRef.OnEnterQueue();
        // One handler corrects the entity's slot on arrival and the other raises OnEntityReady.
        entityRef.OnQueueDestinationReached += OnQueueDestinationReached;
        entityRef.OnQueueDestinationReached += RaiseEntityReady;

        // A forced entity gets its slot set, so the arrival handler finds it in place and just
        // clears Moving. An unforced entity that has already arrived still has slot -1, so the
        // handler sends it to its index.
        if (entityRef.HasReachedDestination | forceDestinationReached)
        {
            if (forceDestinationReached)
            {
                wrappedEntity.CurrentPosition = queue.Count - 1;
            }

            OnQueueDestinationReached(entityRef);
            RaiseEntityReady(entityRef);
        }
        else
        {
            // Starts the walk from the unassigned slot -1 to the last slot.
            MoveEntity(wrappedEntity, previousPosition);
        }

        return true;
    }

    public TEntity[] DequeueEntities(int entityCount, bool repositionRemainingEntities = true)
    {
        // Capped by arrived entities: 4 requested with 2 arrived dequeues 2 from the front, each
        // unhooked and told it left.
        var dequeueCount = Mathf.Min(entityCount, EntitiesReady);
        var result = new TEntity[dequeueCount];

        for (var i = 0; i < dequeueCount; i++)
        {
            var entry = queue.Dequeue();
            result[i] = entry.Entity;
            entry.Entity.OnQueueDestinationReached -= OnQueueDestinationReached;
            entry.Entity.OnQueueDestinationReached -= RaiseEntityReady;
            entry.Entity.OnLeaveQueue();
        }

        // AttractionGuestManager passes false and repositions later, after notifying the entities
        // that remain.
        if (repositionRemainingEntities)
        {
            RepositionRemainingEntitiesInQueue();
        }

        return result;
    }

    public void RepositionRemainingEntitiesInQueue()
    {
        var index = 0;
        // index is each entry's new slot; entities still walking are skipped and corrected by the
        // arrival handler when they stop.
        foreach (EnqueuedEntity entry in queue)
        {
            if (!entry.Moving)
            {
                MoveEntity(entry, index);
            }

            index++;
        }
    }

    public QueueWaypointOffset GetOffsetInQueueByDistance(float distance)
    {
        return path.GetOffsetByDistance(distance);
    }

    public Vector3 GetPositionInQueue(int queuePositionIndex)
    {
        return path.GetPositionInQueue(queuePositionIndex);
    }

    public IEnumerator<TEntity> GetEnumerator()
    {
        return new Enumerator(queue);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return new Enumerator(queue);
    }

    private void RaiseEntityReady(IQueueableEntity _)
    {
        OnEntityReady?.Invoke();
    }

    private void MoveEntity(EnqueuedEntity entity, int to)
    {
        var previousPosition = entity.CurrentPosition;
        entity.CurrentPosition = to;
        entity.Moving = true;

        // With an invalid path the slot and flag are still updated but no walk starts; the entity
        // stays marked as moving until SetWaypoints resets it.
        if (PathValid)
        {
            entity.Entity.FollowPath(path.GetPath(previousPosition, to), Capacity - to);
        }
    }

    private void OnQueueDestinationReached(IQueueableEntity reached)
    {
        var (enqueuedEntity, queuePosition) = GetEnqueuedEntity(reached);

        // Stopping at the assigned slot ends the move; otherwise entities ahead have left, as when
        // slot 3 was assigned, two leave, and the entity is sent from 3 to 1.
        if (enqueuedEntity.CurrentPosition == queuePosition)
        {
            enqueuedEntity.Moving = false;
            return;
        }

        MoveEntity(enqueuedEntity, queuePosition);
    }

    /// <summary>
    /// Linear scan by reference, where the index counts from the front of the queue.
    /// </summary>
    private (EnqueuedEntity enqueuedEntity, int queuePosition) GetEnqueuedEntity(IQueueableEntity queueableEntity)
    {
        var queuePosition = 0;
        EnqueuedEntity enqueuedEntity = null;

        foreach (var entity in queue)
        {
            if (ReferenceEquals(entity.Entity, queueableEntity))
            {
                enqueuedEntity = entity;
                break;
            }

            queuePosition++;
        }

        return (enqueuedEntity, queuePosition);
    }

    /// <summary>
    /// Unhooks both handlers from every entry, then empties the queue without calling OnLeaveQueue.
    /// </summary>
    public virtual void Dispose()
    {
        foreach (var entry in queue)
        {
            entry.Entity.OnQueueDestinationReached -= OnQueueDestinationReached;
            entry.Entity.OnQueueDestinationReached -= RaiseEntityReady;
        }

        queue.Clear();
    }
}
