/*
 * Runs guest entry at the map entrance over several queues and one express line. A guest first
 * books a slot: BookEntity picks the least filled built queue, and BookExpressEntity marks the
 * guest for the express line. Interact then puts a booked guest into its queue, or sends an
 * express guest along the express line. SetQueuesWaypoints creates or updates the queues. The
 * entrance's queue level decides which of the queues are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EntranceGuestInteractionManager : MapEntityGuestInteractionManager, IDisposable
{
    public event System.Action OnBottleneckDetected;

    /// <summary>
    /// Subscriptions pass straight through to the express line, so listeners hear about every
    /// entity that reaches its end.
    /// </summary>
    public event System.Action<IQueueableEntity> OnEntityReachedExpressLine
    {
        add => expressLine.OnEntityReached += value;
        remove => expressLine.OnEntityReached -= value;
    }

    public override event System.Action<IGuestInteractable, GuestInteractionResult> OnGuestInteracted;
    public event System.Action<IEntranceQueueModel> OnQueueCreated;

    /// <summary>
    /// No single slot or position exists here; callers use GetInteractionPosition or
    /// GetExpressInteractionPosition instead.
    /// </summary>
    public override Vector3 FirstQueueSlotPosition => throw new InvalidOperationException("Entrance has multiple queues.");

    public override Vector3 InteractionPosition => throw new InvalidOperationException("Entrance has multiple interaction positions.");

    public IReadOnlyList<IEntranceQueueModel> EntranceQueues => entranceQueues;

    /// <summary>
    /// Counts a queue whose path is valid even if it is not yet built.
    /// </summary>
    public override bool IsAvailableToEnter => entranceQueues.Any(x => x.PathValid);

    private readonly Dictionary<IMoveableEntity, IEntranceQueueModel> entitiesBook = new();
    private readonly HashSet<IMoveableEntity> expressEntitiesBook = new();
    private readonly List<IEntranceQueueModel> entranceQueues = new();
    private readonly ExpressLineModel expressLine = new();
    private readonly IEntranceQueueFactory queueFactory;
    private readonly IMapEntranceModel entranceModel;

    public EntranceGuestInteractionManager(IMapEntranceModel entranceModel, IEntranceQueueFactory entranceQueueFactory)
    {
        this.entranceModel = entranceModel;
        entranceModel.OnQueueUpgrade += EvaluateQueuesBuiltStatus;

        queueFactory = entranceQueueFactory;
    }

    private void EvaluateQueuesBuiltStatus()
    {
        for (var i = 0; i < entranceQueues.Count; i++)
        {
            // The first QueueLevel queues are built: level 2 with three queues builds indices 0
            // and 1 but not 2.
            entranceQueues[i].IsBuilt = i < entranceModel.QueueLevel;
        }
    }

    public void BookEntity(IMoveableEntity entity)
    {
        // Count includes booked slots, and the random shuffle before MinBy makes ties between
        // equally filled queues land on a random queue.
        var queue = entranceQueues.Where(x => x.IsBuilt).OrderBy(x => UnityEngine.Random.value).MinBy(x => x.Count);

        // A duplicate booking throws before any slot is reserved, so the queues' counts stay
        // consistent.
        if (entitiesBook.ContainsKey(entity))
        {
            throw new InvalidOperationException("Entity is already booked!");
        }

        entitiesBook.Add(entity, queue);
        // The reserved slot raises the queue's Count at once, so the next booking sees it as
        // fuller.
        queue.BookSlot();
    }

    public void BookExpressEntity(IMoveableEntity entity)
    {
        if (!expressEntitiesBook.Add(entity))
        {
            throw new InvalidOperationException("Entity is already express booked!");
        }
    }

    /// <summary>
    /// Returns false, with no change, for an entity that holds no regular booking; express bookings
    /// are not touched.
    /// </summary>
    public bool UnbookEntity(IMoveableEntity entity)
    {
        if (entitiesBook.TryGetValue(entity, out var queue))
        {
            queue.UnbookSlot();
            entitiesBook.Remove(entity);
            return true;
        }
        return false;
    }

    public Vector3 GetExpressInteractionPosition()
    {
        return expressLine.EntrancePosition;
    }

    public Vector3 GetInteractionPosition(IMoveableEntity Entity)
    {
        if (entitiesBook.TryGetValue(Entity, out var queue))
        {
            return queue.EntrancePosition;
        }

        throw new InvalidOperationException("Entity must first be booked before getting interaction position");
    }

    public override GuestInteractionResult Interact(IGuestModel guest)
    {
        // On success the queue has already turned the booking into an entry, so only the
        // dictionary entry is removed. On failure the booking is kept, so the guest can try again,
        // and a guest with no retries left signals a bottleneck.
        if (entitiesBook.TryGetValue(guest, out var queue))
        {
            if (queue.Enqueue(guest))
            {
                entitiesBook.Remove(guest);
                OnGuestInteracted?.Invoke(this, GuestInteractionResult.Success);
                return GuestInteractionResult.Success;
            }

            if (!guest.HasEntranceRetryAvailable)
            {
                OnBottleneckDetected?.Invoke();
            }

            OnGuestInteracted?.Invoke(this, GuestInteractionResult.FailedEntrance);
            return GuestInteractionResult.FailedEntrance;
        }

        // An express booking is used up by a single interaction.
        if (expressEntitiesBook.Remove(guest))
        {
            expressLine.Transport(guest);
            OnGuestInteracted?.Invoke(this, GuestInteractionResult.Success);
            return GuestInteractionResult.Success;
        }

        throw new InvalidOperationException("Entity must first be booked before interacting.");
    }

    public void SetExpressLineWaypoints(IPathWaypoint[] waypoints)
    {
        expressLine.SetWaypoints(waypoints);
    }

    public IReadOnlyList<IEntranceQueueModel> SetQueuesWaypoints(IPathWaypoint[][] queueWaypoints)
    {
        // Existing queues are updated by index and extra arrays create new ones; queues beyond the
        // array's length keep their old waypoints.
        for (var i = 0; i < queueWaypoints.Length; i++)
        {
            if (entranceQueues.Count > i)
            {
                entranceQueues[i].SetWaypoints(queueWaypoints[i]);
            }
            else
            {
                var queue = queueFactory.Create();
                queue.SetWaypoints(queueWaypoints[i]);
                entranceQueues.Add(queue);
                OnQueueCreated?.Invoke(queue);
            }
        }

        // Re-evaluated so that newly created queues follow the current queue level.
        EvaluateQueuesBuiltStatus();

        return entranceQueues;
    }

    public void Dispose()
    {
        foreach (var queue in entranceQueues)
        {
            queue.Dispose();
        }
    }
}
