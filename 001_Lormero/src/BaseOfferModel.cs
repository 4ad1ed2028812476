/*
 * Base for purchase offers that show a badge and a popup and react to store events. The
 * constructor subscribes to connection changes, store initialization, purchase errors and purchase
 * completion, and Dispose removes those same four handlers, so each instance must be disposed to
 * stop hearing the store. Showing a badge or popup requires the store to be initialized and a
 * connection to exist. Subclasses decide when to show through EvaluateBadgeState and add their own
 * work in the InternalHandle hooks. A finished purchase runs HandlePurchase, then
 * OnPurchaseComplete, which hides both views, raises OnPurchased and re-evaluates the badge.
 */
using System;
using Lormero.Analytics.AService;
using UnityEngine.Purchasing;
using Lormero.Ads.Utils;

public abstract class BaseOfferModel : IProductOffer, IDisposable
{
	public event Action<string> OnPurchased;
	public event Action<string> OnPurchaseStarted;
	public event Action OnBadgeShow;
	public event Action OnPopupShow;
	public event Action OnBadgeHide;
	public event Action OnPopupHide;
	
	public abstract string IAPId { get; }
	public abstract OfferBadgeId Id { get; }
	public abstract int Priority { get; }
	public abstract bool AllActive { get; }
	private bool IsIAPReady => storeListener.Initialized && connectionVerifier.HasConnection;
	 
    private IConnectionVerifier connectionVerifier;
    private IInitializableStoreListener storeListener;
    /// <summary>
    /// Set by HandlePurchaseFailure and read in AcceptOffer; it only suppresses OnPurchaseStarted
    /// when the store raises OnPurchaseError before InitiatePurchase returns.
    /// </summary>
    private bool abortPurchase;

    public BaseOfferModel(IConnectionVerifier connectionVerifier, IInitializableStoreListener storeListener)
    {
        this.connectionVerifier = connectionVerifier;
        this.storeListener = storeListener;

        this.connectionVerifier.OnConnectionStatusChanged += HandleConnectionChanged;
        this.storeListener.OnInitializationFinished += EvaluateBadgeState;
        this.storeListener.OnPurchaseError += HandlePurchaseFailure;
        this.storeListener.OnPurchaseComplete += HandlePurchase;
    }

    public abstract bool IsActive(string id);
    public abstract void EvaluateBadgeState();

    public virtual void AcceptOffer(string id)
    {
        // Cleared first so a failure from an earlier attempt cannot suppress this one.
        abortPurchase = false;
        storeListener.InitiatePurchase(id);

        if (!abortPurchase)
        {
            OnPurchaseStarted?.Invoke(id);
        }
    }

    public virtual void DismissOffer()
    {
        HideOffer();
    }

    public virtual void Interact()
    {
        ShowPopup();
    }

    public abstract bool ContainsId(string id);

    private void HandlePurchaseFailure(PurchaseFailureReason obj)
    {
        abortPurchase = true;
    }

    protected void ShowBadge()
    {
        if (!IsIAPReady)
        {
            return;
        }

        InternalHandleShowBadge();
        OnBadgeShow?.Invoke();
    }

    protected void ShowPopup()
    {
        if (!IsIAPReady)
        {
            return;
        }

        InternalHandleShowPopup();
        OnPopupShow?.Invoke();
    }

    protected virtual void HandlePurchase(string id)
    {
        // Every model hears every store purchase; this filter keeps a model from hiding or
        // reporting products it does not hold.
        if (!ContainsId(id))
        {
            return;
        }
        
        InternalHandlePurchase();
        OnPurchaseComplete(id);
    }

    protected virtual void HideOffer()
    {
        RaiseOnBadgeHide();
        RaiseOnPopupHide();
    }

    protected void OnPurchaseComplete(string id)
    {
        HideOffer();
        OnPurchased?.Invoke(id);
        // Re-evaluating after the hide lets a subclass show its badge again, for example while
        // other bundles of the same offer are still visible.
        EvaluateBadgeState();
    }

    protected void RaiseOnBadgeHide()
    {
        OnBadgeHide?.Invoke();
    }

    protected void RaiseOnPopupHide()
    {
        OnPopupHide?.Invoke();
    }

    protected virtual void HandleConnectionChanged(bool active)
    {
        if (active)
        {
            EvaluateBadgeState();
            return;
        }

        // Losing the connection raises only the badge hide event; no popup hide event is raised.
        RaiseOnBadgeHide();
    }

    protected abstract void InternalHandlePurchase();
    protected abstract void InternalHandleShowPopup();
    protected abstract void InternalHandleShowBadge();

    public virtual void Dispose()
    {
        connectionVerifier.OnConnectionStatusChanged -= HandleConnectionChanged;
        storeListener.OnInitializationFinished -= EvaluateBadgeState;
        storeListener.OnPurchaseError -= HandlePurchaseFailure;
        storeListener.OnPurchaseComplete -= HandlePurchase;
    }
}
