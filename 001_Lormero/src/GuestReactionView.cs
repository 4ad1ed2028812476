/*
 * A pooled, world-space bubble that shows a guest's reaction. Show picks a starting sprite and a
 * target sprite for the reaction, then runs Animate. Animate plays Enter, waits 3 seconds, swaps
 * to the target sprite, waits 3 seconds more, plays Exit, hides the sprite and sets
 * AnimationComplete. A click replaces the running sequence with an immediate Exit and raises
 * OnClick. AnimationComplete tells the owner when the bubble is done, and OnDespawn sets it too.
 */
using Lormero.Utils;
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The view for a guest reaction.
/// </summary>
public class GuestReactionView : PoolableObject, ICoroutineRunner
{
    /// <summary>
    /// The same wait is used for both halves, so a reaction stays up about 6 seconds plus the Enter
    /// and Exit clips.
    /// </summary>
    private readonly WaitForSeconds halfAnimationDuration = new WaitForSeconds(3f);
    /// <summary>
    /// It is bound to this view as its runner in Awake, which must happen before Show or a click
    /// starts a routine.
    /// </summary>
    private readonly UniqueCoroutine animationRoutine = new UniqueCoroutine();

    [SerializeField]
    private Animator animator;
    [SerializeField]
    private SpriteRenderer activeReaction;
    [SerializeField]
    private Sprite queueSprite;
    [SerializeField]
    private Sprite capacitySprite;
    [SerializeField]
    private Sprite[] angrySprites;
    [SerializeField]
    private Sprite[] happySprites;
    [SerializeField]
    private Sprite[] neutralSprites;
    [SerializeField]
    private WorldClickable worldClickable;

    private Sprite targetSprite;
    private WaitForSeconds neutralReactionDelay;

    /// <summary>
    /// Dispatched on a world click.
    /// </summary>
    public event Action<GuestReactionView> OnClick;

    /// <summary>
    /// True if the reaction animation is complete, false otherwise.
    /// </summary>
    public bool AnimationComplete { get; internal set; }

    /// <summary>
    /// The last active reaction.
    /// </summary>
    public GuestReaction ActiveReaction { get; private set; }

    private void Awake()
    {
        worldClickable.OnClick += HandleClick;

        // Neutral reactions wait 4 seconds before their Enter animation begins.
        neutralReactionDelay = new WaitForSeconds(4f);

        animationRoutine.Setup(this);
    }

    /// <summary>
    /// Invoked when spawning from the object pool.
    /// </summary>
    protected override void OnSpawn()
    {
        AnimationComplete = false;
        animator.enabled = true;
        activeReaction.SetActive(false);
    }

    private void OnEnable()
    {
        // Copies the active camera's rotation once, when the bubble is enabled. It does not follow
        // the camera afterwards.
        transform.eulerAngles = GameSession.Current.CameraManager.ActiveCamera.Camera.transform.eulerAngles;
    }

    /// <summary>
    /// Shows a reaction to the user.
    /// </summary>
    /// <param name="reaction">The reaction for the guest</param>
    public void Show(GuestReaction reaction)
    {
        ActiveReaction = reaction;
        // Queue and Entrance share the queue sprite. Happy and Neutral use their first sprite as
        // the target as well, so the mid-animation swap changes nothing visible for them.
        switch (reaction)
        {
            case GuestReaction.Queue:
            case GuestReaction.Entrance:
                activeReaction.sprite = angrySprites.Random();
                targetSprite = queueSprite;
                break;
            case GuestReaction.Capacity:
                activeReaction.sprite = angrySprites.Random();
                targetSprite = capacitySprite;
                break;
            case GuestReaction.Happy:
                activeReaction.sprite = happySprites.Random();
                targetSprite = activeReaction.sprite;
                break;
            case GuestReaction.Neutral:
                activeReaction.sprite = neutralSprites.Random();
                targetSprite = activeReaction.sprite;
                break;
        }

        gameObject.SetActive(true); // Active
        activeReaction.SetActive(true); // Guarantees on, but well be triggered later for Neutral
        animationRoutine.Start(Animate(reaction));
    }

    private IEnumerator Animate(GuestReaction reaction)
    {
        if (reaction == GuestReaction.Neutral)
        {
            yield return neutralReactionDelay;
        }

        // Reset here because the Neutral delay, or a reused view, may come after an earlier
        // completion.
        AnimationComplete = false;

        activeReaction.SetActive(true);
        yield return animator.PlayAndDisable("Enter");
        yield return halfAnimationDuration;

        // The sprite is swapped halfway between Enter and Exit.
        activeReaction.sprite = targetSprite;
        yield return halfAnimationDuration;

        yield return animator.PlayAndDisable("Exit");
        activeReaction.SetActive(false);
        AnimationComplete = true;
    }

    private void HandleClick()
    {
        // The current sequence is stopped first so that its Enter or swap steps cannot run after
        // the click's Exit.
        animationRoutine.Stop();
        animationRoutine.Start(ClickAnimateRoutine());

        OnClick(this);
    }

    private IEnumerator ClickAnimateRoutine()
    {
        // The animator is switched back on because OnDespawn, or an earlier clip, may have left it
        // disabled.
        animator.enabled = true;
        yield return animator.PlayAndDisable("Exit");
        activeReaction.SetActive(false);
        AnimationComplete = true;
    }

    /// <summary>
    /// Returns this object to the pool.
    /// </summary>
    protected override void OnDespawn()
    {
        // Marked complete so that a despawned bubble is never waited on.
        AnimationComplete = true;
        animator.enabled = false;
        gameObject.SetActive(false);
    }
}
