/*
 * Root of the always-present UI canvas. It exposes its containers and top bar to other code, finds
 * its menu buttons on demand, and creates the settings, wallet and production controllers that
 * feed its child views. InitializeComponents must run before OnDestroy, which disposes those
 * controllers. It also hooks the game context start event, so the soft currency wallet and the
 * production label follow the active map. The settings and language panels are Lazy, so they are
 * instantiated into their containers only when first opened.
 */
using Pixelplacement;
using Pixelplacement.TweenSystem;
using UnityEngine;

public class PersistentUI : MonoBehaviour
{
    [SerializeField] private RectTransform fullScreenUIContainer = default;

    [SerializeField] private RectTransform adPlacementsBadgeContainer = default;
	[SerializeField] private RectTransform popupsContainer = default;
    [SerializeField] private RectTransform upperBadgeContainer = default;
    [SerializeField] private RectTransform lowerBadgeContainer = default;
    [SerializeField] private RectTransform feedbackContainer = default;
	[SerializeField] private RectTransform cloudSaveConflictContainer = default;

    [SerializeField] private RectTransform topBar = default;

    public RectTransform FullScreenUIContainer => this.fullScreenUIContainer;
    public RectTransform AdPlacementsBadgeContainer => this.adPlacementsBadgeContainer;
	public RectTransform PopupsContainer => this.popupsContainer;
    public RectTransform UpperBadgeContainer => this.upperBadgeContainer;
    public RectTransform LowerBadgeContainer => this.lowerBadgeContainer;
    public RectTransform FeedbackContainer => this.feedbackContainer;
	public RectTransform CloudSaveConflictContainer => this.cloudSaveConflictContainer;
    public RectTransform TopBar => this.topBar;
    /// <summary>
    /// Set by InitializeComponents and null until then.
    /// </summary>
    public SettingsUIController SettingsUI { get; private set; }

    public OpenProductionMultiplierButton OpenProductionMultiplierButton
    {
        get
        {
            // Unity's == null is also true for a destroyed component, so the button is looked up
            // again among the children and cached until that happens. The other button properties
            // follow the same pattern.
            if (this.openProductionMultiplierButton == null)
            {
                this.openProductionMultiplierButton = this.GetComponentInChildren<OpenProductionMultiplierButton>();
            }
            return this.openProductionMultiplierButton;
        }
    }

    public OpenCityManagementButton OpenCityManagementButton
    {
        get
        {
            if (this.openCityManagementButton == null)
            {
                this.openCityManagementButton = this.GetComponentInChildren<OpenCityManagementButton>();
            }
            return this.openCityManagementButton;
        }
    }

    public OpenQuestsButton OpenQuestsButton
    {
        get
        {
            if (this.openQuestsButton == null)
            {
                this.openQuestsButton = this.GetComponentInChildren<OpenQuestsButton>();
            }
            return this.openQuestsButton;
        }
    }

    public OpenShopButton OpenShopButton
    {
        get
        {
            if (this.openShopButton == null)
            {
                this.openShopButton = this.GetComponentInChildren<OpenShopButton>();
            }
            return this.openShopButton;
        }
    }

    public OpenCalendarButton OpenCalendarButton
    {
        get
        {
            if (this.openCalendarButton == null)
            {
                this.openCalendarButton = this.GetComponentInChildren<OpenCalendarButton>();
            }
            return this.openCalendarButton;
        }
    }

    private OpenCityManagementButton openCityManagementButton;
    private OpenProductionMultiplierButton openProductionMultiplierButton;
    private OpenQuestsButton openQuestsButton;
    private OpenCalendarButton openCalendarButton;
    private OpenShopButton openShopButton;
    private SoftCurrencyWalletUIController softCurrencyUI;
    private HardCurrencyWalletUIController hardCurrencyUI;
    private ProductionUIController productionUI;

    public void SetCamera(Camera camera)
    {
        // The canvas renders through this camera. Its plane sits one unit past the near clip
        // plane, so a near plane of 0.3 gives a plane distance of 1.3.
        var canvas = GetComponent<Canvas>();
        canvas.worldCamera = camera;
        canvas.planeDistance = camera.nearClipPlane + 1f;
    }

    public void InitializeComponents()
    {
        // The language controller gets its own Lazy panel parented to the popups container, while
        // the settings panel goes under the full-screen container. Both controllers share the
        // settings model and the sound effects model.
        this.SettingsUI = new SettingsUIController(
            GameSession.Current.IAPManager.StoreListener,
            ApplicationSession.Settings,
            this.GetComponentInChildren<SettingsButtonUIView>(),
            SettingsUIViewFactory.CreateLazy(this.fullScreenUIContainer),
            GameSession.Current.UIManager.IAPWaitingFeedback,
            GameSession.Current.AudioModel.SFX,
            new LanguageUIController(
                ApplicationSession.Settings,
                LanguageSelectionUIViewFactory.CreateLazy(GameSession.Current.UIManager.PersistentUI.PopupsContainer),
                GameSession.Current.AudioModel.SFX),
            RemoteDeveloperSettings.Instance,
            GameSession.Current.ReviewManager);

        this.softCurrencyUI = new SoftCurrencyWalletUIController(GameSession.Current.ActiveMapId, GameSession.Current.Player.WalletsManager, this.GetComponentInChildren<SoftCurrencyUIView>());

        this.hardCurrencyUI = new HardCurrencyWalletUIController(GameSession.Current.Player.WalletsManager.HardCurrencyWallet, this.GetComponentInChildren<HardCurrencyUIView>(), GameSession.Current.IAPManager.StoreListener);

        this.productionUI = new ProductionUIController(this.GetComponentInChildren<ProductionUIView>());
        
        // This static event fires when a game context is initialized. The handler then points the
        // soft wallet and the production label at the active map's data.
        GameContext.OnGameContextInitialized += UpdateCurrencyGenerationInfo;
    }

    private void UpdateCurrencyGenerationInfo()
    {
        // Both reads go through GameContext.Current and GameSession.Current, so this relies on the
        // context being set when the event fires.
        this.softCurrencyUI.ChangeActiveWallet(GameSession.Current.ActiveMapId);
        this.productionUI.UpdateCurrencyGenerationInfo(GameContext.Current.MapManager.ActiveMap.CurrencyGenerationInfo);
    }

    private void OnDestroy()
    {
        // The unsubscribe happens only when a current game context exists. The controllers are
        // disposed in either case.
        if (GameContext.Current != null)
        {
            GameContext.OnGameContextInitialized -= UpdateCurrencyGenerationInfo;
        }
        this.SettingsUI.Dispose();
        this.softCurrencyUI.Dispose();
        this.hardCurrencyUI.Dispose();
        this.productionUI.Dispose();
    }
}
