/*
 * Drives the production multiplier element inside another UI. It fetches its model from the
 * current ad placements and fetches it again whenever those placements change. SetView binds the
 * view and its buttons and must come before Enable, because Enable, and any placement change while
 * enabled, syncs the view. isEnabled stays set even when no model exists, so a model that arrives
 * later is subscribed and synced at once. Reward grants sync the view again, and boost on and off
 * start and stop a fillbar timer that ticks once per second.
 */
using System;
using System.Collections;
using Lormero.Formatters;

public class ProductionMultiplierElementUIController : IDisposable
{
    private readonly IAdPlacementsWrapper adPlacementsWrapper;
    private readonly ITutorialStepStateProvider tutorialProvider;
    private readonly UniqueCoroutine timerRoutine = new UniqueCoroutine();

    private readonly LocalizedText descriptionText = new LocalizedText("Main/stadium_ui_hard_earnings_upgrade_description");
    private readonly LocalizedText freeAdButtonText = new LocalizedText("Generic/generic_activate");

    private readonly ClickCooldownController clickCooldown = new ClickCooldownController();

    private ProductionMultiplierUIElement view;
    private ProductionMultiplierModel model;
    private bool wasInFreeAdState;
    private bool isEnabled;

    public ProductionMultiplierElementUIController(IAdPlacementsWrapper adPlacementsWrapper, ITutorialStepStateProvider tutorialProvider)
    {
        this.adPlacementsWrapper = adPlacementsWrapper;
        this.tutorialProvider = tutorialProvider;
        // isEnabled is still false here, so this first fetch only stores the model and does not
        // touch the view.
        UpdateModel();
        adPlacementsWrapper.OnAdPlacementsChange += UpdateModel;
    }

    public void SetView(ProductionMultiplierUIElement view)
    {
        this.view = view;
        timerRoutine.Setup(view);
        AddViewListeners();
    }

    public void Enable()
    {
        isEnabled = true;
        if (model == null)
        {
            return;
        }

        AddModelListeners();
        SyncView();
    }

    public void Disable()
    {
        isEnabled = false;
        RemoveModelListeners();
    }

    private void UpdateModel()
    {
        if (model != null)
        {
            RemoveModelListeners();
        }

        // If there is no current placement set, or the model is of another type, model is left
        // null.
        model = adPlacementsWrapper.Current?.GetPlacementModel(AdSource.ProductionMultiplier) as ProductionMultiplierModel;

        if (isEnabled && model != null)
        {
            AddModelListeners();
            SyncView();
        }
    }

    private void HandleCurrencyButtonClick()
    {
        model.AcceptOfferUsingCurrency();
    }

    private void HandleAdButtonClick()
    {
        // Ad clicks pass through the click cooldown and are dropped when it rejects them; currency
        // clicks are not gated.
        if (!clickCooldown.HandleClick())
        {
            return;
        }


        model.AcceptOffer();
    }

    private void SyncView()
    {
        // The element shows only after the campaign unlock tutorial step is complete and when the
        // model allows it in the entrance UI. Otherwise it is hidden and nothing else is set.
        bool visible = tutorialProvider.IsStepComplete(TutorialStepId.AdvertisementCampaignUnlock) && model.ShowInEntranceUI;
        view.SetActive(visible);

        if (!visible)
        {
            return;
        }

        if (!timerRoutine.IsMonoBehaviourSet)
        {
            timerRoutine.Setup(view);
        }


        // A positive whole cost selects the hard-currency layout; any other cost selects the ad
        // layout.
        view.Setup(model.Cost.IntValue > 0 ? DynamicCostType.HardCurrency : DynamicCostType.Ad,
                   descriptionText.Format(NumberFormatter.ToPercentString(model.Multiplier - 1)),
                   TimeFormatter.Format(model.MaxBoostTime),
                   model.Cost,
                   model.HasFreeAds);

        clickCooldown.EnableClickCooldown = true;
        UpdateTimer();

        // An already running boost starts the timer on every sync.
        if (model.IsBoostActive)
        {
            HandleBoostActivated();
        }

        SetupAdButton();
    }

    private void SetupAdButton()
    {
        // Free ads override the button text. The first sync after free ads run out shows the
        // unavailable state until the delay of 2 ends; later syncs show the default reward.
        if (model.HasFreeAds)
        {
            view.OverrideAdButtonFreeText(freeAdButtonText);
            wasInFreeAdState = true;
        } 
        else if (wasInFreeAdState)
        {
            view.SetAsUnavailable();
            view.DelayCall(2, EndFreeAdCooldown);
            wasInFreeAdState = false;
        } 
        else
        {
            view.SetAsDefaultReward();
        }
    }

    private void EndFreeAdCooldown()
    {
        // After the free-to-paid switch, ad clicks are not throttled until the next sync turns the
        // click cooldown back on.
        clickCooldown.EnableClickCooldown = false;
        view.SetAsDefaultReward();
    }

    private void AddViewListeners()
    {
        view.OnAdButtonClick += HandleAdButtonClick;
        view.OnCurrencyButtonClick += HandleCurrencyButtonClick;
    }

    private void RemoveViewListeners()
    {
        if (view != null)
        {
            view.OnAdButtonClick -= HandleAdButtonClick;
            view.OnCurrencyButtonClick -= HandleCurrencyButtonClick;
        }
    }

    private void AddModelListeners()
    {
        model.OnRewardGranted += HandleRewardGranted;
        model.OnBoostActivated += HandleBoostActivated;
        model.OnBoostDeactivated += HandleBoostDeactivated;
    }

    private void RemoveModelListeners()
    {
        // Skipped while no model is held.
        if (model != null)
        {
            model.OnRewardGranted -= HandleRewardGranted;
            model.OnBoostActivated -= HandleBoostActivated;
            model.OnBoostDeactivated -= HandleBoostDeactivated;
        }
    }

    private void HandleRewardGranted()
    {
        SyncView();
    }

    private void HandleBoostActivated()
    {
        timerRoutine.Start(TimerRoutine());
    }

    private void HandleBoostDeactivated()
    {
        timerRoutine.Stop();
    }

    private IEnumerator TimerRoutine()
    {

        while (true)
        {
            UpdateTimer();
            yield return Yielder.WaitOneSecond;
        }
    }

    private void UpdateTimer()
    {
        // The fillbar fraction is seconds left divided by MaxBoostTime; 1800 seconds left of 3600
        // fills half the bar.
        view.UpdateFillbar(TimeFormatter.Format(model.BoostTimeLeft), (float)model.BoostTimeLeft.TotalSeconds / model.MaxBoostTime);
    }

    public void Dispose()
    {
        adPlacementsWrapper.OnAdPlacementsChange -= UpdateModel;

        RemoveViewListeners();
        RemoveModelListeners();

        timerRoutine.Dispose();
    }
}
