/*
 * Plays legacy animation clips for a guest according to its state: walking, idle or a randomly
 * chosen cheer. When a guest starts moving and no delayed routine is running, a 20% roll can start
 * one. That routine plays the happy clip after a random delay of 1 to 120 seconds. State changes
 * are ignored until an Animation has been set.
 */
using System;
using System.Collections;
using Random = UnityEngine.Random;

public class GuestAnimationController : IDisposable
{
    private const float HAPPY_CHANCE = 0.2f;
    private const float HAPPY_MIN_DELAY = 1f;
    private const float HAPPY_MAX_DELAY = 120f;
    private const string HAPPY = "Guest-happy-legacy";
    private const string IDLE = "Guest-idle-legacy";
    private const string WALK = "Guest-walk-legacy";
    private UnityEngine.Animation animation;
    private readonly UniqueCoroutine coroutine;
    private readonly string[] CHEERS =
    {
        "Guest-Cheering-01-idle-legacy",
        "Guest-Cheering-02-legacy",
        "Guest-Cheering-03-legacy",
        "Guest-Cheering-04-legacy"
    };

    public GuestAnimationController(ICoroutineRunner coroutineRunner)
    {
        coroutine = new UniqueCoroutine(coroutineRunner);
    }

    public void SetAnimation(UnityEngine.Animation animation)
    {
        this.animation = animation;
    }

    public void SetState(GuestState state)
    {
        if (animation == null)
        {
            return;
        }

        switch (state)
        {
            case GuestState.Moving:
                // Random.value lies in [0, 1], so values up to 0.2 start the routine, and only
                // while the component is active and enabled; the walk clip still plays right away.
                if (!coroutine.IsRunning && Random.value <= HAPPY_CHANCE && animation.isActiveAndEnabled)
                {
                    coroutine.Start(HappyRoutine());
                }

                animation.Play(WALK);
                break;
            case GuestState.Idle:
                animation.Play(IDLE);
                break;
            case GuestState.Cheering:
                animation.Play(CHEERS.Random());
                break;
        }
    }

    private IEnumerator HappyRoutine()
    {
        // The delay is drawn anew each time, so two happy routines rarely wait the same length.
        yield return Yielder.Wait(Random.Range(HAPPY_MIN_DELAY, HAPPY_MAX_DELAY));
        // The reference is checked again after the wait, because it can have been cleared or
        // destroyed meanwhile.
        if (animation != null)
        {
            animation.Play(HAPPY);
        }
    }

    public void Dispose()
    {
        coroutine.Stop();
    }
}
