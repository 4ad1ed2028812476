/*
 * Runs a repeating offer cycle on one coroutine: a cooldown, then the offer shows, then it ends
 * and the next cooldown begins. Initialize must be called first, because it builds the four
 * waiters that every cooldown reads. How an offer ends picks the next wait. Declining or timing
 * out uses the dismiss cooldown, and accepting uses the accept cooldown. Subclasses can override
 * each step, but they share the coroutine and the Visible flag.
 */
using System;
using System.Collections;

public abstract class BaseCyclicOfferModel : ICyclicOfferModel
{
    public event Action OnDisposed;
    public event Action OnOfferAvailable;
    public event Action OnInteract;
    public event Action OnOfferEnd;
    public event Action OnRewardGranted;
    public event Action<float> OnCooldownStart;

    public bool Visible { get; private set; }

    protected CachedWaitForSeconds dismissCooldown;
    protected CachedWaitForSeconds acceptCooldown;
    protected CachedWaitForSeconds startingCooldown;
    protected CachedWaitForSeconds autoDismiss;

    private readonly ICyclicOfferSettings settings;
    private readonly UniqueCoroutine coroutine;

    public BaseCyclicOfferModel(ICyclicOfferSettings settings, ICoroutineRunner runner)
    {
        this.settings = settings;
        // Settings updates rebuild the waiters. A routine already past its first wait reads
        // autoDismiss from the field, so it picks up the new value.
        this.settings.OnUpdate += RefreshSettings;
        coroutine = new UniqueCoroutine(runner);
    }

    public void Initialize()
    {
        RefreshSettings();
        StartCooldown(startingCooldown);
    }

    public virtual void Interact()
    {
        OnInteract?.Invoke();
        // Stopping the routine cancels the pending auto-dismiss, so the offer stays visible until
        // AcceptOffer or DeclineOffer ends it.
        coroutine.Stop();
    }

    public virtual void AcceptOffer()
    {
        GrantReward();
    }
    
    public virtual void DeclineOffer()
    {
        EndOffer(dismissCooldown);
    }

    protected virtual void RefreshSettings()
    {
        startingCooldown = new CachedWaitForSeconds(settings.StartingCooldown);
        autoDismiss = new CachedWaitForSeconds(settings.AutoDismiss);
        dismissCooldown = new CachedWaitForSeconds(settings.DismissCooldown);
        acceptCooldown = new CachedWaitForSeconds(settings.AcceptCooldown);
    }

    protected virtual void GrantReward()
    {
        // The offer is ended and the accept cooldown started before listeners hear of the reward.
        EndOffer(acceptCooldown);
        OnRewardGranted?.Invoke();
    }

    protected virtual void TriggerOffer()
    {
        Visible = true;
        OnOfferAvailable?.Invoke();
    }

    protected virtual void EndOffer(CachedWaitForSeconds startCooldown)
    {
        Visible = false;
        OnOfferEnd?.Invoke();
        StartCooldown(startCooldown);
    }

    protected void StartCooldown(CachedWaitForSeconds startingCooldown)
    {
        coroutine.Start(TimerRoutine(startingCooldown));
    }

    private IEnumerator TimerRoutine(CachedWaitForSeconds startingCooldown)
    {
        OnCooldownStart?.Invoke(startingCooldown.Duration);
        yield return startingCooldown.Waiter;
        TriggerOffer();

        yield return autoDismiss.Waiter;
        EndOffer(dismissCooldown);
    }

    public virtual void Dispose()
    {
        coroutine.Stop();
        settings.OnUpdate -= RefreshSettings;
        OnDisposed?.Invoke();
    }
}
