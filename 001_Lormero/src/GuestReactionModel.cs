/*
 * GuestPath is a read-only view over the first Length corners of a point array together with its
 * navmesh status. GuestReactionModel decides when a guest shows a reaction: it counts bad
 * experiences (a failed queue, a failed entrance, waiting through capacity-bound rounds) and
 * suppresses happy reactions once any has happened. Happy and neutral reactions also need a low
 * enough ticket count and a passing random roll. Capacity reactions are also broadcast through a
 * static event shared by all guests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public readonly struct GuestPath : IEnumerable<Vector3>
{
    public readonly NavMeshPathStatus Status;
    public readonly int Length;
    private readonly Vector3[] corners;

    /// <summary>
    /// Only the upper bound is checked against Length, so entries past Length stay hidden even when
    /// the array is longer.
    /// </summary>
    public Vector3 this[int index]
    {
        get
        {
            if (index >= Length)
            {
                throw new IndexOutOfRangeException($"Index:{index} is equal or greater than length {Length}");
            }

            return corners[index];
        }
    }

    public GuestPath(Vector3[] corners, int length, NavMeshPathStatus status)
    {
        this.corners = corners;
        Length = length;
        Status = status;
    }

    public IEnumerator<Vector3> GetEnumerator()
    {
        return new GuestPathEnumerator(corners, Length);
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return new GuestPathEnumerator(corners, Length);
    }

    private struct GuestPathEnumerator : IEnumerator<Vector3>
    {
        public Vector3 Current { get; private set; }
        object IEnumerator.Current => Current;

        private readonly Vector3[] path;
        private readonly int length;

        private int index;

        public GuestPathEnumerator(Vector3[] path, int length)
        {
            this.path = path;
            this.length = length;
            Current = default;
            index = 0;
        }

        /// <summary>
        /// Stops at length rather than at the end of the array.
        /// </summary>
        public bool MoveNext()
        {
            if (index < length)
            {
                Current = path[index++];
                return true;
            }

            return false;
        }

        public void Reset()
        {
            index = 0;
            Current = default;
        }

        public void Dispose()
        {
        }
    }
}

public class GuestReactionModel
{
    /// <summary>
    /// Static, so subscribers hear capacity reactions from every guest on every map.
    /// </summary>
    public static event Action<IMapAttractionModel> OnAnyCapacityReaction;
    public event Action<GuestReaction> OnReaction;

    private readonly GuestData guestdata;
    private readonly IReadOnlyAIData aiData;
    private readonly IGuestReactionSettings settings;
    private readonly IRandomProvider random;
    /// <summary>
    /// Never reset, so once positive, happy reactions stop for this guest.
    /// </summary>
    private int badReactionsCount;
    /// <summary>
    /// Reset on entering the attraction, on any round that does not count, and after each capacity
    /// reaction.
    /// </summary>
    private int roundsInQueue;

    public GuestReactionModel(GuestData guestdata, IReadOnlyAIData aiData, IRandomProvider random)
    {
        this.aiData = aiData;
        this.guestdata = guestdata;
        settings = guestdata.ReactionSettings;
        this.random = random;
    }

    public void OnAttractionInteraction(GuestInteractionResult result)
    {
        switch (result)
        {
            case GuestInteractionResult.Success:
                OnAttractionInteractionSuccess();
                break;
            case GuestInteractionResult.Failed:
                OnAttractionInteractionFail();
                break;
            case GuestInteractionResult.FailedEntrance:
                OnEntranceInteractionFail();
                break;
        }
    }

    public void OnEnterAttraction()
    {
        roundsInQueue = 0;
    }

    public void OnRoundStartWhileInQueue(IMapAttractionModel attraction, GuestState state)
    {
        // A round at max capacity level, with an active modifier, or while the guest is not Idle
        // does not count and breaks the streak.
        if (attraction.IsMaxCapacityLevel ||
            attraction.RoundRunner.IsModifierActive ||
            state != GuestState.Idle)
        {
            roundsInQueue = 0;
            return;
        }

        // With a threshold of 3, the third counted round in a row triggers and the count restarts;
        // a threshold of 0 or less is never met because the count is raised before the comparison.
        if (++roundsInQueue == settings.RoundsInQueueToTriggerReaction)
        {
            badReactionsCount++;
            OnReaction?.Invoke(GuestReaction.Capacity);
            OnAnyCapacityReaction?.Invoke(attraction);
            roundsInQueue = 0;
        }
    }

    public void OnLeaveAttraction()
    {
        // Needs tickets at or below a share of the maximum; maximum 10 and ratio 0.3 allow it at 3
        // tickets or fewer, and random.Value must then not exceed the chance.
        if (aiData.AvailableTickets > aiData.MaxAvailableTickets * settings.NeutralReactionTriggerRatio)
        {
            return;
        }

        if (random.Value <= settings.NeutralReactionChance)
        {
            OnReaction?.Invoke(GuestReaction.Neutral);
        }
    }

    private void OnAttractionInteractionSuccess()
    {
        if (badReactionsCount > 0)
        {
            return;
        }

        // Uses the initial ticket count, not the maximum, as the base for the ratio.
        if (aiData.AvailableTickets > guestdata.InitialTicketsCount * settings.HappyReactionTriggerRatio)
        {
            return;
        }

        if (random.Value <= settings.HappyReactionChance)
        {
            OnReaction?.Invoke(GuestReaction.Happy);
        }
    }

    private void OnAttractionInteractionFail()
    {
        badReactionsCount++;
        OnReaction?.Invoke(GuestReaction.Queue);
    }

    private void OnEntranceInteractionFail()
    {
        badReactionsCount++;
        OnReaction?.Invoke(GuestReaction.Entrance);
    }
}
