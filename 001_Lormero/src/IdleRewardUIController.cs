/*
 * Presents the idle-earnings popup. The controller subscribes to the idle reward manager on
 * construction. When a reward is ready, it builds the view lazily, fills it, focuses the camera on
 * the entrance and opens it together with the popup offers. The ad, hard-currency and close
 * buttons each apply the reward with their own source. The manager's applied event closes the view
 * and, unless silent, plays a sound and particles; its disposal event tears everything down.
 */
using System;
using Lormero;
using UnityEngine;

public class IdleRewardUIController
{
    private readonly IdleRewardManager model;
    private readonly IInitializableStoreListener storeListener;
    private readonly System.Lazy<IAPWaitingFeedbackUI> waitingOverlay;
    private readonly PopupOfferManagerModel popupOfferManager;
    private readonly ILazy<IdleRewardUIView> view;

    private readonly ISoundEffectsModel audioModel;
    private readonly UIParticles rewardParticle;
    private readonly UICameraMovement camera;

    private PopupOfferUIController popupOfferController;

    public event Action OnViewClosed;

    /// <summary>
    /// Returns false without creating the lazy view when the view has never been built.
    /// </summary>
    public bool IsOpen => view.IsValueCreated && view.Value.IsOpen;

    public IdleRewardUIController(IdleRewardManager idleRewardManager,
                                  PopupOfferManagerModel popupOfferManager, 
                                  ILazy<IdleRewardUIView> view, 
                                  ISoundEffectsModel audioModel,
                                  CameraDrag camera,
                                  UIParticles rewardParticle,
                                  IInitializableStoreListener storeListener,
                                  Lazy<IAPWaitingFeedbackUI> waitingOverlay)
    {
        this.model = idleRewardManager;
        this.storeListener = storeListener;
        this.waitingOverlay = waitingOverlay;
        this.popupOfferManager = popupOfferManager;
        this.view = view;
        this.audioModel = audioModel;
        this.rewardParticle = rewardParticle;
        this.camera = new UICameraMovement(camera);

        AddModelListeners();
    }

    private void AddModelListeners()
    {
        model.OnDisposed += OnModelDisposed;
        model.OnIdleRewardReady += OnIdleRewardReady;
        model.OnIdleRewardApplied += OnIdleRewardApplied;
    }

    private void RemoveModelListeners()
    {
        model.OnDisposed -= OnModelDisposed;
        model.OnIdleRewardReady -= OnIdleRewardReady;
        model.OnIdleRewardApplied -= OnIdleRewardApplied;
    }

    private void AddViewListeners()
    {
        view.Value.OnAdButtonClick += ApplyAdReward;
        view.Value.OnHcButtonClick += ApplyHcReward;
        view.Value.OnCloseButtonClick += ApplyDefaultReward;
        view.Value.OnClose += OnViewClose;
    }

    private void RemoveViewListeners()
    {
        // Skipping an uncreated view stops disposal from building it just to unsubscribe.
        if (!view.IsValueCreated)
        {
            return;
        }

        view.Value.OnAdButtonClick -= ApplyAdReward;
        view.Value.OnHcButtonClick -= ApplyHcReward;
        view.Value.OnCloseButtonClick -= ApplyDefaultReward;
        view.Value.OnClose -= OnViewClose;
    }

    private void OnViewClose() {

        camera.RestoreLastPosition();
        // popupOfferController is created in InitializeView, together with the view listeners that
        // lead here.
        popupOfferController.Disable();
        OnViewClosed?.Invoke();
        Debug.Log("dev------------IdleRewardUIController---------OnViewClose-----");
    }

    private void InitializeView()
    {
        // The lazy view's creation marks initialization. AddViewListeners reads view.Value and so
        // creates it; later calls return here, and listeners are added only once.
        if (view.IsValueCreated)
        {
            return;
        }

        AddViewListeners();
        popupOfferController = new PopupOfferUIController(PopupType.IdleReward, popupOfferManager, storeListener, 
                                                          view.Value.OfferView, view.Value.BundleOfferView, waitingOverlay);
    }

    private void ApplyAdReward()
    {
        ApplyReward(IdleRewardSource.Ad);
    }

    private void ApplyHcReward()
    {
        ApplyReward(IdleRewardSource.HardCurrency);
    }

    private void ApplyDefaultReward()
    {
        // Closing without choosing still applies the reward, with no source.
        ApplyReward(IdleRewardSource.None);
    }

    private void ApplyReward(IdleRewardSource source)
    {
        model.ApplyIdleReward(source, false);
    }

    private void OnIdleRewardReady(Number reward, TimeSpan idleTime)
    {
        InitializeView();
        view.Value.Setup(new CurrencyInfo(reward, CurrencyType.Soft, model.MapId),
                         idleTime,
                         model.Settings.AdMultiplier,
                         model.Settings.CurrencyCost,
                         model.Settings.CurrencyMultiplier,
                         model.MaxOfflineTime,
                         model.HasFreeAds);
        // The hard-currency option appears only when both its multiplier and its cost are
        // non-zero; either one at zero hides the button.
        view.Value.SetHcButtonActive(model.Settings.CurrencyMultiplier != 0 && model.Settings.CurrencyCost != 0);
        OpenView();
    }

    private void OpenView()
    {
        popupOfferController.Enable();

        camera.FocusCamera(InterestPoint.EntranceUI);
        view.Value.Open();
    }

    private void OnIdleRewardApplied(bool silent)
    {
        // The view is closed whichever way the reward was applied, including through the buttons
        // above.
        if (view.IsValueCreated && view.Value.IsOpen)
        {
            view.Value.Close();
        }

        if (silent)
        {
            return;
        }

        audioModel.PlayEarnSoftCurrency();
        rewardParticle.CreateAndPlay(40);
    }

    private void OnModelDisposed()
    {
        popupOfferController?.Dispose();
        RemoveModelListeners();
        RemoveViewListeners();

        if (view.IsValueCreated)
        {
            view.Value.Dispose();
        }
    }
}
