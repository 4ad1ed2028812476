/*
 * Walks a guest along a list of points in a coroutine at base speed times a timed boost
 * multiplier, and calls back once the last point is reached. Setup loads a path and callback
 * without moving, and Enable starts walking only from the start of a path. Pause sets a countdown
 * that the walk loop honours between steps and after arrival, raising OnPauseEnd when it runs out.
 * Speed is recomputed whenever a boost activates or expires.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class GuestMover : IDisposable
{
    public event Action<Vector3> OnPositionChange;
    public event Action OnPauseEnd;

    public NavMeshPathStatus PathStatus { get; private set; }
    public Vector3 Position
    {
        get => position;
        set
        {
            position = value;
            OnPositionChange?.Invoke(value);
        }
    }
    public float MoveSpeed { get; private set; }
    public float MoveSpeedMultiplier => movespeedBoost.TotalMultiplier;
    public float QueueSpeedMultiplier { get; set; } = 1f;
    public bool Paused => pauseDuration > 0f;

    private readonly ILocalTimedBoostHandler movespeedBoost;
    private readonly ITimeProvider timeProvider;
    private readonly UniqueCoroutine moverRoutine = new UniqueCoroutine();
    private readonly float baseMoveSpeed;
    private Vector3 position;
    private GuestPath activePath;
    private int currentPathIndex;
    private Action destinationReachedCallback;
    private float pauseDuration;

    public GuestMover(float baseMoveSpeed, ICoroutineRunner runner, ITimeProvider timeProvider, ILocalTimedBoostHandler movespeedBoost)
    {
        this.baseMoveSpeed = baseMoveSpeed;
        this.movespeedBoost = movespeedBoost;
        this.movespeedBoost.OnBoostActivated += UpdateMoveSpeed;
        this.movespeedBoost.OnBoostExpired += UpdateMoveSpeed;
        this.timeProvider = timeProvider;
        moverRoutine.Setup(runner);
        UpdateMoveSpeed();
    }

    public void Setup(Vector3[] path, Action destinationReachedCallback)
    {
        // A plain array counts as a complete path over its full length.
        Setup(new GuestPath(path, path.Length, NavMeshPathStatus.PathComplete), destinationReachedCallback);
    }

    public void Setup(GuestPath path, Action destinationReachedCallback)
    {
        activePath = path;
        currentPathIndex = 0;
        this.destinationReachedCallback = destinationReachedCallback;
        PathStatus = path.Status;
    }

    /// <summary>
    /// Stops walking, drops the path and runs the stored callback at once, as if the destination
    /// had been reached; the callback stays stored.
    /// </summary>
    public void SetPositionAndClearPath(Vector3 position)
    {
        moverRoutine.Stop();
        activePath = default;
        SetPosition(position);
        destinationReachedCallback?.Invoke();
    }

    public void SetPosition(Vector3 position)
    {
        Position = position;
    }

    public void Pause(float duration)
    {
        pauseDuration = duration;
    }

    public void Enable()
    {
        // Only a fresh path at index 0 starts the coroutine; once walking the index is above zero,
        // so another Enable does not restart or duplicate the walk.
        if (currentPathIndex == 0)
        {
            moverRoutine.Start(Move());
        }
    }

    public void Disable()
    {
        moverRoutine.Stop();
    }

    private void UpdateMoveSpeed(TimedBoostActivation a) => UpdateMoveSpeed();
    /// <summary>
    /// Boost activation and expiry recompute speed from the base value and the boost multiplier.
    /// </summary>
    private void UpdateMoveSpeed() => MoveSpeed = baseMoveSpeed * MoveSpeedMultiplier;

    private IEnumerator Move()
    {
        // A default path has Length 0, so Move goes straight to the arrival callback.
        while (activePath.Length > 0 && currentPathIndex < activePath.Length)
        {
            // The index advances as each point is taken, which is what blocks Enable from
            // restarting mid-walk.
            Vector3 destination = activePath[currentPathIndex++];

            while (!DestinationReached(destination))
            {
                // Moves at most MoveSpeed times the frame delta; speed 2 with delta 0.02 covers
                // 0.04 units.
                MoveTowardsDestination(destination);

                if (Paused)
                {
                    yield return HandlePause();
                }

                yield return null;
            }
        }

        // The path is cleared before the callback, which may set up the next path and enable the
        // mover again.
        activePath = default;
        destinationReachedCallback();

        // A pause set during the callback, as after a full queue, is served here.
        if (Paused)
        {
            yield return HandlePause();
        }
    }

    private IEnumerator HandlePause()
    {
        if (!Paused)
        {
            yield break;
        }

        while (pauseDuration > 0f)
        {
            // The countdown uses Unity's Time.deltaTime, while movement uses the time provider's
            // DeltaTime.
            pauseDuration -= Time.deltaTime;
            yield return null;
        }

        OnPauseEnd?.Invoke();
    }

    private void MoveTowardsDestination(Vector3 destination)
    {
        Position = Vector3.MoveTowards(position, destination, MoveSpeed * timeProvider.DeltaTime);
    }

    private bool DestinationReached(Vector3 target)
    {
        // Arrival means within 0.1 units; squared lengths avoid a square root.
        return (position - target).sqrMagnitude < 0.01f;
    }

    /// <summary>
    /// Detaches from the boost handler and stops the coroutine.
    /// </summary>
    public void Dispose()
    {
        movespeedBoost.OnBoostActivated -= UpdateMoveSpeed;
        movespeedBoost.OnBoostExpired -= UpdateMoveSpeed;
        Disable();
    }
}
