/// <summary>
/// Binds an offer model's show and hide events to a lazily created badge view. The view is only
/// built when the model raises OnBadgeShow: InitializeView checks IsValueCreated before anything
/// reads view.Value, then attaches the click listener that forwards to model.Interact. If the view
/// already existed at construction, the constructor attaches that listener instead, so it is bound
/// once either way. Hiding and listener removal act only on an existing view, so they never force
/// its creation. Subclasses hook in through OnBadgeShow and OnBadgeViewInitialize.
/// </summary>
public abstract class BaseOfferBadgeUIController
{
    private readonly IProductOffer model;
    private readonly ILazy<BaseOfferBadge> view;

    protected BaseOfferBadgeUIController(IProductOffer model, ILazy<BaseOfferBadge> view)
    {
        this.model = model;
        this.view = view;

        if (view.IsValueCreated)
        {
            AddViewListeners();
        }
        
        AddModelListeners();

        model.EvaluateBadgeState();
    }

    #region Sync

    private void ShowBadge()
    {
        InitializeView();
        view.Value.Show();
        OnBadgeShow();
    }

    protected virtual void OnBadgeShow()
    {
    }

    private void HideBadge()
    {
        if (view.IsValueCreated)
        {
            view.Value.Hide();
        }
    }

    #endregion

    #region View

    private void InitializeView()
    {
        if (view.IsValueCreated) return;

        AddViewListeners();
        OnBadgeViewInitialize();
    }

    protected virtual void OnBadgeViewInitialize()
    {
    }

    #endregion

    #region Listeners

    private void AddModelListeners()
    {
        model.OnBadgeShow += ShowBadge;
        model.OnBadgeHide += HideBadge;
    }

    private void RemoveModelListeners()
    {
        model.OnBadgeShow -= ShowBadge;
        model.OnBadgeHide -= HideBadge;
    }

    private void AddViewListeners()
    {
        view.Value.OnClick += model.Interact;
    }

    private void RemoveViewListeners()
    {
        if (view.IsValueCreated)
        {
            view.Value.OnClick -= model.Interact;
        }
    }

    #endregion

    public virtual void Dispose()
    {
        RemoveModelListeners();
        RemoveViewListeners();
    }
}
