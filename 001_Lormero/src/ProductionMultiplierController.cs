/*
 * Runs the production multiplier boost UI: an open button, a lazily built popup with offers and a
 * fillbar, and a lazily built on-screen timer. Initialize must be called after construction to
 * subscribe to the model and the button; the constructor only shows the timer when a boost is
 * already active. The button asks the model to interact, and the model's interact event opens the
 * popup. Reward, boost-on and boost-off events refresh the popup and show or hide the timer. Model
 * disposal stops both coroutines and releases the views.
 */
using System;
using System.Collections;
using Lormero.Formatters;

public class ProductionMultiplierController : INonStackableUI
{
    /// <summary>
    /// Raised with this controller each time the popup opens.
    /// </summary>
    public event Action<INonStackableUI> OnOpen;

    protected readonly ISoundEffectsModel audioModel;

    private readonly ProductionMultiplierModel model;
    private readonly IInitializableStoreListener storeListener;
    private readonly Lazy<IAPWaitingFeedbackUI> waitingOverlay;
    private readonly PopupOfferManagerModel popupOfferManager;
    private readonly OpenProductionMultiplierButton openButtonView;
    private readonly ILazy<ProductionMultiplierUIView> popupView;
    private readonly ILazy<ProductionMultiplierTimerUIView> timerView;

    /// <summary>
    /// These coroutines have no MonoBehaviour at first. SetupTimer and SetupPopup bind them to the
    /// timer and popup views before the first Start.
    /// </summary>
    private readonly UniqueCoroutine timerRoutine = new UniqueCoroutine();
    private readonly UniqueCoroutine popupRoutine = new UniqueCoroutine();
    private readonly LocalizedText freeAdButtonText = new LocalizedText("Generic/generic_activate");

    private PopupOfferUIController popupOfferController;
    /// <summary>
    /// Records that the last popup setup offered a free ad, so the next paid setup shows the
    /// unavailable state first.
    /// </summary>
    private bool wasInFreeAdState;

    public ProductionMultiplierController(OpenProductionMultiplierButton openButtonView, PopupOfferManagerModel popupOfferManager, ILazy<ProductionMultiplierUIView> popupView,
                                          ILazy<ProductionMultiplierTimerUIView> timerView, ProductionMultiplierModel model, ISoundEffectsModel audioModel,
                                          IInitializableStoreListener storeListener, Lazy<IAPWaitingFeedbackUI> waitingOverlay)
    {
        this.model = model;
        this.storeListener = storeListener;
        this.waitingOverlay = waitingOverlay;
        this.popupOfferManager = popupOfferManager;
        this.openButtonView = openButtonView;
        this.popupView = popupView;
        this.timerView = timerView;
        this.audioModel = audioModel;

        if (model.IsBoostActive)
        {
            HandleBoostActivated();
        }
    }

    public void Initialize()
    {
        AddModelListeners();
        AddOpenButtonViewListeners();
    }

    private void InitializeView()
    {
        // popupView.Value inside AddPopupViewListeners creates the view, so this guard makes the
        // listeners and the offers controller only once.
        if (popupView.IsValueCreated)
        {
            return;
        }

        AddPopupViewListeners();
        popupOfferController = new PopupOfferUIController(PopupType.AdCampaign, popupOfferManager, storeListener,
                                                          popupView.Value.OfferView, popupView.Value.BundleOfferView, waitingOverlay);
    }

    void INonStackableUI.Close()
    {
        if (popupView.IsValueCreated)
        {
            popupView.Value.Close();
        }
    }

    private void HandleOpenButtonClick()
    {
        model.Interact();
    }

    private void OnInteract()
    {
        InitializeView();
        SetupPopup();
        popupView.Value.Open();
        popupRoutine.Start(PopupRoutine());
        audioModel.PlayPopup();
        OnOpen?.Invoke(this);
    }

    private void SetupPopup()
    {
        if (!popupRoutine.IsMonoBehaviourSet)
        {
            popupRoutine.Setup(popupView.Value);
        }

        // The bonus shown is the multiplier minus one; a multiplier of 1.5 passes 0.5 to the
        // percent formatter.
        popupView.Value.Setup(NumberFormatter.ToPercentString(model.Multiplier - 1), TimeFormatter.Format(model.TimeReward));

        if (model.HasFreeAds)
        {
            popupView.Value.OverrideAdButtonFreeText(freeAdButtonText);
            popupView.Value.SetAsFreeReward();
            wasInFreeAdState = true;
        }
        else
        {
            // On the first setup after free ads run out, the popup shows as unavailable and
            // switches to the default reward after the delay of 2 passed to DelayCall. Later
            // setups go straight to the default reward.
            if (wasInFreeAdState)
            {
                popupView.Value.SetAsUnavailable();
                popupView.Value.DelayCall(2, EndFreeAdCooldown);
                wasInFreeAdState = false;
            }
            else
            {
                popupView.Value.SetAsDefaultReward();
            }

            // The currency button is set up only for a positive whole cost, and only when no free
            // ad is offered.
            if (model.Cost.IntValue > 0)
            {
                popupView.Value.SetupCurrencyButton(model.Cost);
            }
        }

        UpdatePopupFillbar();
        popupOfferController.Enable();
        // The click cooldown is turned on at every setup and turned off only by EndFreeAdCooldown.
        popupView.Value.EnableClickCooldown = true;
    }

    private void EndFreeAdCooldown()
    {
        popupView.Value.EnableClickCooldown = false;
        popupView.Value.SetAsDefaultReward();
    }

    private void SetupTimer()
    {
        if (!timerRoutine.IsMonoBehaviourSet)
        {
            timerRoutine.Setup(timerView.Value);
        }
    }

    private void HandleRewardGranted()
    {
        // A granted reward refreshes only an open popup, and that refresh is where the
        // free-to-paid switch above first shows.
        if (popupView.IsValueCreated && popupView.Value.IsOpen)
        {
            SetupPopup();
        }
    }

    private void HandleBoostActivated()
    {
        SetupTimer();
        timerView.Value.ShowTimer();
        timerRoutine.Start(TimerRoutine());
    }

    private void HandleBoostDeactivated()
    {
        timerRoutine.Stop();
        timerView.Value.HideTimer();
    }

    private void UpdatePopupFillbar()
    {
        TimeSpan timeLeft = model.BoostTimeLeft;
        // The fillbar fraction is seconds left divided by the maximum; 900 seconds left of 3600
        // gives 0.25.
        float percentage = (float)timeLeft.TotalSeconds / model.MaxBoostTime;
        popupView.Value.UpdateFillbar(percentage, TimeFormatter.Format(timeLeft), TimeFormatter.Format(model.MaxBoostTime));
    }

    private void UpdateTimer()
    {
        // The on-screen timer reads the active boost's own time left, while the fillbar reads
        // BoostTimeLeft from the model.
        TimeSpan timeLeft = model.ActiveBoost.TimeLeft;
        timerView.Value.SetTimerText(TimeFormatter.Format(timeLeft));
    }

    private IEnumerator TimerRoutine()
    {
        while (true)
        {
            UpdateTimer();
            yield return Yielder.WaitOneSecond;
        }
    }

    private IEnumerator PopupRoutine()
    {
        while (true)
        {
            UpdatePopupFillbar();
            yield return Yielder.WaitOneSecond;
        }
    }

    private void HandlePopupClose()
    {
        popupOfferController.Disable();
        popupRoutine.Stop();
    }

    private void AddModelListeners()
    {
        model.OnDisposed += OnModelDisposed;
        model.OnInteract += OnInteract;
        model.OnRewardGranted += HandleRewardGranted;
        model.OnBoostActivated += HandleBoostActivated;
        model.OnBoostDeactivated += HandleBoostDeactivated;
    }

    private void RemoveModelListeners()
    {
        model.OnDisposed -= OnModelDisposed;
        model.OnInteract -= OnInteract;
        model.OnRewardGranted -= HandleRewardGranted;
        model.OnBoostActivated -= HandleBoostActivated;
        model.OnBoostDeactivated -= HandleBoostDeactivated;
    }

    private void AddOpenButtonViewListeners()
    {
        openButtonView.OnClick += HandleOpenButtonClick;
    }

    private void RemoveOpenButtonViewListeners()
    {
        openButtonView.OnClick -= HandleOpenButtonClick;
    }

    private void AddPopupViewListeners()
    {
        popupView.Value.OnOfferAccept += model.AcceptOffer;
        popupView.Value.OnCurrencyButtonClick += model.AcceptOfferUsingCurrency;
        popupView.Value.OnClose += HandlePopupClose;
    }

    private void RemovePopupViewListeners()
    {
        // Checked so that disposal does not create the popup only to unsubscribe it.
        if (popupView.IsValueCreated)
        {
            popupView.Value.OnOfferAccept -= model.AcceptOffer;
            popupView.Value.OnCurrencyButtonClick -= model.AcceptOfferUsingCurrency;
            popupView.Value.OnClose -= HandlePopupClose;
        }
    }

    private void OnModelDisposed()
    {
        // Teardown order: the offers, both coroutines, the button, popup and model listeners, then
        // each view that was actually created.
        popupOfferController?.Dispose();
        popupRoutine.Stop();
        timerRoutine.Stop();
        RemoveOpenButtonViewListeners();
        RemovePopupViewListeners();
        RemoveModelListeners();

        if (timerView.IsValueCreated)
        {
            timerView.Value.Dispose();
        }

        if (popupView.IsValueCreated)
        {
            popupView.Value.Dispose();
        }
    }
}
