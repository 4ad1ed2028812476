/*
 * Extends the base ad placement controller for the investor reward: a clickable entity in the
 * scene, a popup with a prize, popup offers and an optional hard-currency price. A click on the
 * entity lets the model interact only while it is visible. After each cooldown the entity plays
 * its enter animation, and dismissing the event plays its exit animation. The offers controller is
 * built on the first popup setup, then enabled and disabled with the popup. Granted rewards play a
 * sound and particles.
 */
using System;
using System.Collections;
using UnityEngine;

public class InvestorRewardsController : BaseAdPlacementsController
{
    private readonly InvestorRewardsModel model;

    private readonly Lazy<IAPWaitingFeedbackUI> waitingOverlay;
    private readonly IInitializableStoreListener storeListener;
    private readonly PopupOfferManagerModel popupOfferManager;
    private readonly UIParticles particles;
    private readonly InvestorRewardsView entityView;
    private readonly ILazy<InvestorRewardsPopupUIView> popupView;

    private readonly float enterAnimationDuration;

    private readonly UniqueCoroutine viewAnimationRoutine;

    private PopupOfferUIController popupOfferController;

    /// <summary>
    /// Built again on each read from the model's current price, typed as hard currency with no map.
    /// </summary>
    private CurrencyInfo HardCurrencyPrice => new CurrencyInfo(model.HardCurrencyPrice, CurrencyType.Hard, MapId.Invalid);


    public InvestorRewardsController(PopupOfferManagerModel popupOfferManager, ILazy<AdPlacementBadgeUIView> badgeView, ILazy<InvestorRewardsPopupUIView> popupView,
                                     InvestorRewardsModel model, ISoundEffectsModel audioModel, UIParticles particles, InvestorRewardsView entityView, IInitializableStoreListener storeListener,
                                     Lazy<IAPWaitingFeedbackUI> waitingOverlay) : base(badgeView, popupView, model, audioModel)
    {
        this.model = model;
        this.waitingOverlay = waitingOverlay;
        this.storeListener = storeListener;
        this.popupOfferManager = popupOfferManager;
        this.particles = particles;
        this.popupView = popupView;
        this.entityView = entityView;

        entityView.OnClick += OnEntityViewClick;
        viewAnimationRoutine = new UniqueCoroutine(entityView);
        // The animation length is read once here and subtracted from every cooldown wait.
        enterAnimationDuration = entityView.GetEnterAnimationLength();
    }

    private void OnEntityViewClick()
    {
        if (model.Visible)
        {
            model.Interact();
        }
    }

    protected override void AddModelListeners()
    {
        base.AddModelListeners();
        model.OnRewardGranted += HandleEventAccepted;
        model.OnCooldownStart += OnCooldownStart;

    }

    protected override void RemoveModelListeners()
    {
        base.RemoveModelListeners();
        model.OnRewardGranted -= HandleEventAccepted;
        model.OnCooldownStart -= OnCooldownStart;
    }

    private void OnCooldownStart(float cooldown)
    {
        viewAnimationRoutine.Start(CooldownRoutine(cooldown));
    }

    /// <summary>
    /// Starts the enter animation early so that it ends when the cooldown does. A 30 second
    /// cooldown with a 2 second animation waits 28 seconds, then plays it. The routine runs on
    /// entityView through viewAnimationRoutine.
    /// </summary>
    private IEnumerator CooldownRoutine(float cooldown)
    {
        yield return new WaitForSeconds(cooldown - enterAnimationDuration);
        entityView.PlayEnterAnimation();
    }

    protected override void AddPopupViewListeners()
    {
        base.AddPopupViewListeners();
        popupView.Value.OnHardCurrencyOfferAccepted += OnHardCurrencyOfferAccepted;
        popupView.Value.OnOfferAccept += OnOfferAccept;
    }

    protected override void RemovePopupViewListeners()
    {
        base.RemovePopupViewListeners();
        popupView.Value.OnHardCurrencyOfferAccepted -= OnHardCurrencyOfferAccepted;
        popupView.Value.OnOfferAccept -= OnOfferAccept;
    }

    protected override void SetupPopup()
    {
        base.SetupPopup();
        SetupPopupOfferController();
        popupOfferController.Enable();
        popupView.Value.SetupPrize(model.ActivePrize);

        // The price is shown only when no free ads remain and the price is positive; a free ad or
        // a zero price hides it.
        if (!model.HasFreeAds && model.HardCurrencyPrice > 0)
        {
            popupView.Value.EnableHardCurrencyPrice(HardCurrencyPrice);
        }
        else
        {
            popupView.Value.DisableHardCurrencyPrice();
        }
    }

    protected override void OnEventDismiss()
    {
        base.OnEventDismiss();
        entityView.PlayExitAnimation();
    }

    protected override void DisablePopup(ICloseable closeable)
    {
        base.DisablePopup(closeable);
        popupOfferController.Disable();
    }

    private void SetupPopupOfferController()
    {
        // Created once and reused, so opening the popup again does not build a second offers
        // controller.
        if (popupOfferController != null)
        {
            return;
        }

        popupOfferController = new PopupOfferUIController(PopupType.InvestorReward, popupOfferManager,
                                                          storeListener, popupView.Value.OfferView, popupView.Value.BundleOfferView, waitingOverlay);
    }

    private void OnOfferAccept()
    {
        model.AcceptOffer(OfferAcceptType.Ad);
    }

    private void HandleEventAccepted()
    {
        audioModel.PlayEarnSoftCurrency();
        particles.CreateAndPlay(40);
    }

    private void OnHardCurrencyOfferAccepted()
    {
        // The popup is closed before the hard-currency offer is accepted.
        popupView.Value.Close();
        model.AcceptOffer(OfferAcceptType.HardCurrency);
    }

    protected override void OnModelDisposed()
    {
        base.OnModelDisposed();
        // The null check covers a popup that was never set up.
        popupOfferController?.Dispose();
    }
}
