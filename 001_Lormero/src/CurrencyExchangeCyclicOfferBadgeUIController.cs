/*
 * Specializes the cyclic offer controller for currency exchange. It fills the popup with the
 * offer's from and to currencies. It plays soft-currency particles when the model grants a reward.
 * Dispose removes the reward subscription and destroys the badge view object.
 */
using System;
using UnityEngine;

public class CurrencyExchangeCyclicOfferBadgeUIController : BaseCyclicOfferController
{
    private readonly CurrencyExchangeCyclicOfferModel model;
    private readonly ILazy<CurrencyExchangePopupUIView> popupView;

    private readonly SoftCurrencyParticles softCurrencyParticles;


    public CurrencyExchangeCyclicOfferBadgeUIController(ILazy<AdPlacementBadgeUIView> badgeView,
        ILazy<CurrencyExchangePopupUIView> popupView, CurrencyExchangeCyclicOfferModel model, 
        ISoundEffectsModel audioModel, SoftCurrencyParticles softCurrencyParticles)
        : base(badgeView, popupView, model, audioModel)
    {
        this.popupView = popupView;
        this.model = model;
        this.softCurrencyParticles = softCurrencyParticles;

        model.OnRewardGranted += OnRewardGranted;
    }

    private void OnRewardGranted()
    {
        softCurrencyParticles.CreateAndPlay(40);
    }

    protected override void SetupPopup()
    {
        // The model's absolute From and To amounts are converted to CurrencyInfo before being
        // handed to the popup.
        popupView.Value.Setup(CurrencyInfo.FromAbsoluteCurrency(model.From), CurrencyInfo.FromAbsoluteCurrency(model.To));
    }

    public void Dispose()
    {
        model.OnRewardGranted -= OnRewardGranted;
        
        // Destroys the Unity object held by the badge view.
        UnityEngine.Object.Destroy(badgeView.Value);
    }
}
