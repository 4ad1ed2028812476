/*
 * Represents one guest by combining an AI behaviour that picks destinations and paths, a
 * GuestMover that walks paths frame by frame, and a GuestReactionModel that turns interaction
 * outcomes into reactions. Movement is driven by callbacks: MoveTo stores a continuation, the
 * mover calls back on arrival, and the continuation either asks the AI for the next path or
 * reports a queue arrival. Queues and attractions steer the guest through the IQueueableEntity and
 * IAttractionEntity members. Initialize places the guest and starts its first movement, and
 * Dispose stops the mover and notifies the owner.
 */
using Guests.AI;
using System;
using UnityEngine;
using UnityEngine.AI;

public class GuestModel : IGuestModel
{
    public event Action OnDisposed;
    public event Action<IGuestModel> OnDisposedSelf;
    public event Action OnAttractionEnter;
    public event Action<IGrandstandSeat> OnGrandstandSeatChange;
    public event Action OnAttractionLeft;
    public event Action OnExitLineLeave;
    public event Action OnDestinationReached;
    public event Action<IQueueableEntity> OnQueueDestinationReached;
    public event Action<GuestState> OnGuestStateChange;
    public event Action<IGuestModel, GuestReaction> OnReaction;
    public event Action<Vector3> OnPositionChange
    {
        add => mover.OnPositionChange += value;
        remove => mover.OnPositionChange -= value;
    }

    public int Id { get; }
    public bool InsideAttraction { get; private set; }
    public bool HasReachedDestination { get; private set; }
    /// <summary>
    /// Each failed entrance uses one attempt in HandleEntranceRetry; at zero the failure passes on
    /// to the reaction model instead.
    /// </summary>
    public bool HasEntranceRetryAvailable => data.EntranceAttempts > 0;
    public GuestState State
    {
        get => state;
        // Every assignment raises OnGuestStateChange, even when the value does not change.
        private set
        {
            state = value;
            OnGuestStateChange?.Invoke(State);
        }
    }
    public Vector3 Position
    {
        get => mover.Position;
        set => mover.Position = value;
    }
    public float MoveSpeed => mover.MoveSpeed;

    private readonly GuestData data;
    private readonly IAIBehaviour AI;
    private readonly GuestMover mover;
    private readonly GuestReactionModel reactionModel;

    private GuestState state = GuestState.Idle;
    /// <summary>
    /// Holds only the latest continuation; each MoveTo replaces any pending one.
    /// </summary>
    private Action moveToCallback;

    public GuestModel(
        int id,
        GuestData data,
        GuestMover mover,
        IAIBehaviour behaviour,
        IRandomProvider randomProvider
    )
    {
        Id = id;
        this.data = data;
        this.mover = mover;
        AI = behaviour;
        // The behaviour is given this guest before the reaction model reads AI.Data.
        AI.SetEntity(this);
        mover.OnPauseEnd += OnMoverPauseEnd;
        reactionModel = new GuestReactionModel(data, AI.Data, randomProvider);
        // Reactions are rebroadcast with the guest attached, so map-level listeners know which
        // guest reacted.
        reactionModel.OnReaction += x => OnReaction?.Invoke(this, x);
    }

    public void Initialize(GuestInitializeState state, Vector3 startingPosition)
    {
        // Entrance, express and tutorial starts snap the given position to a valid spot,
        // Attraction uses it as is, and RandomLocation ignores it. Both queue starts skip walking
        // and go straight to the queue-arrived state; QueueEntrance also skips AI.Initialize.
        switch (state)
        {
            case GuestInitializeState.Entrance:
            case GuestInitializeState.EntranceExpress:
            case GuestInitializeState.Tutorial:
                Position = AI.GetValidPosition(startingPosition);
                AI.Initialize(state);
                FollowAIPath();
                break;
            case GuestInitializeState.Attraction:
                Position = startingPosition;
                AI.Initialize(state);
                FollowAIPath();
                break;
            case GuestInitializeState.QueueAttraction:
                Position = startingPosition;
                AI.Initialize(state);
                HandleQueuePathEnd();
                break;
            case GuestInitializeState.RandomLocation:
                Position = AI.GetRandomMapPosition();
                AI.Initialize(state);
                FollowAIPath();
                break;
            case GuestInitializeState.QueueEntrance:
                Position = startingPosition;
                HandleQueuePathEnd();
                break;
        }
    }

    public GuestPath GetPathTo(Vector3 position)
    {
        return AI.GetPathTo(position);
    }

    void IQueueableEntity.OnEnterQueue()
    {
    }

    /// <summary>
    /// Leaving a queue stops the mover's coroutine; the next movement begins with a later MoveTo.
    /// </summary>
    void IQueueableEntity.OnLeaveQueue()
    {
        mover.Disable();
    }

    void IQueueableEntity.SetPosition(Vector3 position)
    {
        // The mover runs its stored arrival callback, so the pending continuation, such as
        // HandleQueuePathEnd, fires as if the path had been walked.
        mover.SetPositionAndClearPath(position);
    }

    void IQueueableEntity.FollowPath(Vector3[] path, int queuePriority)
    {
        // Higher priority walks faster along queue paths: priority 10 gives 1.12, priority 0 gives
        // 1. HandleQueuePathEnd sets it back to 1.
        mover.QueueSpeedMultiplier = 1f + queuePriority * 0.012f;
        MoveTo(path, HandleQueuePathEnd);
    }

    void IAttractionEntity.OnEnterAttraction()
    {
        // Cheering also stops PauseMover from dropping the state to Idle while inside.
        State = GuestState.Cheering;
        InsideAttraction = true;
        reactionModel.OnEnterAttraction();
        OnAttractionEnter?.Invoke();
    }

    void IAttractionEntity.OnGrandstandReposition(IGrandstandSeat seat)
    {
        OnGrandstandSeatChange?.Invoke(seat);
    }

    void IAttractionEntity.LeaveEntrance(Vector3 exitPosition)
    {
        // Clears the flag set by HandleQueuePathEnd, then snaps the guest to a valid position
        // before pathing to the exit.
        HasReachedDestination = false;
        Position = AI.GetValidPosition(Position);
        MoveTo(AI.GetPathTo(exitPosition), ()
            =>
        {
            AI.OnDestinationReached(GuestInteractionResult.Success);
            FollowAIPath();
            OnExitLineLeave?.Invoke();
        });
    }

    void IAttractionEntity.LeaveAttraction(Vector3[] exitPath)
    {
        InsideAttraction = false;
        HasReachedDestination = false;
        // The guest jumps to the first exit point, so exitPath needs at least one element; the
        // walk then starts from there.
        mover.SetPosition(exitPath[0]);
        reactionModel.OnLeaveAttraction();
        OnAttractionLeft?.Invoke();
        MoveTo(exitPath, () =>
        {
            AI.OnDestinationReached(GuestInteractionResult.Success);
            FollowAIPath();
            OnExitLineLeave?.Invoke();
        });
    }

    void IAttractionEntity.OnAttractionRoundStart(IMapAttractionModel attraction)
    {
        // The current State is passed so the reaction model only counts rounds while the guest
        // stands Idle in the queue.
        reactionModel.OnRoundStartWhileInQueue(attraction, State);
    }

    private void FollowAIPath()
    {
        MoveTo(AI.PathToDestination, OnAIDestinationReached);
    }

    private void OnAIDestinationReached()
    {
        // On a partial path the AI extends it and the guest keeps walking without interacting with
        // the destination yet.
        if (mover.PathStatus == NavMeshPathStatus.PathPartial)
        {
            AI.ContinuePartialPath();
            MoveTo(AI.PathToDestination, OnAIDestinationReached);
            return;
        }

        // The destination decides the outcome. A failed entrance is retried first while attempts
        // remain, and the reaction model only hears of results that a retry did not take over.
        GuestInteractionResult interactionResult = AI.Destination.Interact(this);

        if (interactionResult == GuestInteractionResult.FailedEntrance && HandleEntranceRetry())
        {
            return;
        }

        reactionModel.OnAttractionInteraction(interactionResult);

        // Success and Exit leave the guest where the destination put it; the AI is not asked for a
        // new target.
        if (interactionResult == GuestInteractionResult.Success ||
            interactionResult == GuestInteractionResult.Exit)
        {
            return;
        }

        AI.OnDestinationReached(interactionResult);
        FollowAIPath();

        // The pause is set after FollowAIPath enabled the mover; the walk loop checks Paused after
        // each step and holds the guest for the duration, and PauseMover turns the Moving state
        // back to Idle.
        if (interactionResult == GuestInteractionResult.QueueFullMovement)
        {
            PauseMover(data.PauseAfterQueueFullDuration);
        }
    }

    /// <summary>
    /// Setup resets the mover's path index to zero, which lets EnableMover start a new walk
    /// coroutine.
    /// </summary>
    private void MoveTo(GuestPath path, Action callback)
    {
        moveToCallback = callback;
        mover.Setup(path, OnMoveToDestinationReached);
        EnableMover();
    }

    private void MoveTo(Vector3[] path, Action callback)
    {
        moveToCallback = callback;
        mover.Setup(path, OnMoveToDestinationReached);
        EnableMover();
    }

    private void OnMoveToDestinationReached()
    {
        HandleDestinationReached(moveToCallback);
    }

    private void OnMoverPauseEnd()
    {
        EnableMover();
    }

    private void EnableMover()
    {
        // No restart while paused; OnMoverPauseEnd calls this again once the pause has run out.
        if (mover.Paused)
        {
            return;
        }

        State = GuestState.Moving;
        mover.Enable();
    }

    private void PauseMover(float duration)
    {
        mover.Pause(duration);

        // Cheering guests keep that state through a pause.
        if (State != GuestState.Cheering)
        {
            State = GuestState.Idle;
        }
    }

    private void HandleQueuePathEnd()
    {
        mover.QueueSpeedMultiplier = 1f;
        HasReachedDestination = true;
        OnQueueDestinationReached?.Invoke(this);
    }

    /// <summary>
    /// State goes Idle before the continuation runs, so a continuation that starts another move
    /// leaves the guest Moving, and OnDestinationReached fires only after it.
    /// </summary>
    private void HandleDestinationReached(Action callback)
    {
        State = GuestState.Idle;
        callback();
        OnDestinationReached?.Invoke();
    }

    private bool HandleEntranceRetry()
    {
        if (!HasEntranceRetryAvailable)
        {
            return false;
        }

        // Uses one attempt, then has the AI retry and follows the new path.
        data.EntranceAttempts--;
        AI.RetryEnterMap();
        FollowAIPath();
        return true;
    }

    /// <summary>
    /// The mover stops first so no further arrival callbacks run, then OnDisposedSelf lets the
    /// owner drop this guest.
    /// </summary>
    public void Dispose()
    {
        mover.Dispose();
        OnDisposedSelf?.Invoke(this);
        OnDisposed?.Invoke();
    }
}
