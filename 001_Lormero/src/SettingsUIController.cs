/*
 * Controls the settings panel. A button click calls Enable, which wires the panel once, copies the
 * current settings into it, subscribes to model, developer and auth events, opens it and raises
 * OnOpen. Panel clicks flip settings in the model or start actions such as purchase restore,
 * language selection or review, and model events update the panel. Disable runs from the panel's
 * OnClose or INonStackableUI.Close; it drops the event subscriptions and closes the panel. Dispose
 * also removes the panel and static subscriptions. The settings button is hidden while any
 * full-screen panel is open and shown again when one closes.
 */
using System;
using Pixelplacement;
using UnityEngine;

public class SettingsUIController : INonStackableUI, IDisposable
{
    private readonly DefaultStoreListener storeListener;
    private readonly GameSettingsModel model;
    private readonly Lazy<SettingsUIView> view;
    private readonly SettingsButtonUIView buttonView;
    private readonly Lazy<IAPWaitingFeedbackUI> waitingFeedbackUI;
    private readonly ISoundEffectsModel audioModel;
    private readonly LanguageUIController languageSelectionUI;
    private readonly IDeveloperSettings developerSettings;
    private readonly ReviewManager reviewManager;

    public event Action<INonStackableUI> OnOpen;

    public SettingsUIController(
        DefaultStoreListener storeListener,
        GameSettingsModel model,
        SettingsButtonUIView buttonView,
        Lazy<SettingsUIView> view,
        Lazy<IAPWaitingFeedbackUI> waitingFeedbackUI,
        ISoundEffectsModel audioModel,
        LanguageUIController languageSelectionUI,
        IDeveloperSettings developerSettings,
        ReviewManager reviewManager
        )
    {
        this.storeListener = storeListener;
        this.model = model;
        this.view = view;
        this.buttonView = buttonView;
        this.waitingFeedbackUI = waitingFeedbackUI;
        this.audioModel = audioModel;
        this.languageSelectionUI = languageSelectionUI;
        this.developerSettings = developerSettings;

        this.reviewManager = reviewManager;

        // A panel created before this controller gets its click handlers now. Otherwise
        // InitializeView wires them when Enable first creates the panel.
        if (view.IsValueCreated)
        {
            this.SetupView();
        }

        this.buttonView.OnClick += Enable;
        // These static events fire for every BaseFullscreenUI, the settings panel included, so
        // opening it hides its own button. Dispose must unsubscribe, because static events keep
        // this controller reachable.
        BaseFullscreenUI.OnUIClosed += ShowButton;
        BaseFullscreenUI.OnUIOpened += HideButton;
    }

    public void ShowButton()
    {
        this.buttonView.SetActive(true);
    }

    public void HideButton()
    {
        this.buttonView.SetActive(false);
    }

    public void Enable()
    {
        // Order matters here. The panel must exist and be wired before SyncView writes to it, and
        // SyncView runs before Open so the panel shows current values when it appears.
        this.InitializeView();
        this.SyncView();
        this.AddListeners();

        this.view.Value.Open();

        this.audioModel.PlayEntityUI();

        this.OnOpen?.Invoke(this);
    }

    public void Disable()
    {
        this.RemoveListeners();

        // Disable also runs on the panel's OnClose and on INonStackableUI.Close. The panel is
        // closed only when it has been created and still reports IsOpen, and the IsValueCreated
        // check avoids creating it through Value.
        if (this.view.IsValueCreated && this.view.Value.IsOpen)
        {
            this.view.Value.Close();
        }
    }

    private void InitializeView()
    {
        // View click handlers are added only when this call first creates the panel, so they are
        // not attached twice.
        if (this.view.IsValueCreated)
        {
            return;
        }

        this.SetupView();
    }

    private void SetupView()
    {
        this.AddViewListeners();
    }

    private void AddListeners()
    {
        // The model, developer-setting and auth subscriptions exist only while the panel is open:
        // Enable adds them and Disable removes them.
        this.model.OnMusicChange += HandleMusicChange;
        this.model.OnSoundChange += HandleSoundChange;
        this.model.OnHighPerformanceChange += HandleHighPerformanceChange;
        this.model.OnNotificationChange += HandleNotificationChange;
        this.model.OnPlatformAutoLoginChange += HandlePlatformAutoLoginChange;
        this.model.OnLanguageChange += this.HandleLanguageChange;
        
        this.developerSettings.OnUpdate += this.HandleDeveloperSettings;
        ApplicationSession.User.OnFirebaseAuthStateChange += this.HandleFirebaseAuthState;
    }

    private void RemoveListeners()
    {
        this.model.OnMusicChange -= HandleMusicChange;
        this.model.OnSoundChange -= HandleSoundChange;
        this.model.OnHighPerformanceChange -= HandleHighPerformanceChange;
        this.model.OnNotificationChange -= HandleNotificationChange;
        this.model.OnPlatformAutoLoginChange -= HandlePlatformAutoLoginChange;
        this.model.OnLanguageChange -= this.HandleLanguageChange;

        this.developerSettings.OnUpdate -= this.HandleDeveloperSettings;
        ApplicationSession.User.OnFirebaseAuthStateChange -= this.HandleFirebaseAuthState;
    }

    private void AddViewListeners()
    {
        this.view.Value.OnMusicButtonClick += ToggleMusic;
        this.view.Value.OnSoundButtonClick += ToggleSound;
        this.view.Value.OnHighPerformanceButtonClick += ToggleHighPerformance;
        this.view.Value.OnNotificationButtonClick += ToggleNotifications;
        this.view.Value.OnSendFeedbackButtonClick += SendFeedback;
        this.view.Value.OnPrivacyPolicyButtonClick += OpenPrivacyPolicy;
        this.view.Value.OnRestorePurchaseButtonClick += RestorePurchase;
        this.view.Value.OnPlatformAutoLoginButtonClick += TogglePlatformAutoLogin;
        this.view.Value.OnDebuggerButtonClick += this.OpenDebugger;
        this.view.Value.OnLanguageSelectionButtonClick += this.OpenLanguageSelectionUI;
        this.view.Value.OnTermsAndConditionsButtonClick += this.OpenTermsAndConditions;
        this.view.Value.OnRateUsClick += this.OpenRateUs;
        this.view.Value.OnAchievementButtonClick += OpenAchievements;
        this.view.Value.OnClose += Disable;
    }

    private void RemoveViewListeners()
    {
        this.view.Value.OnMusicButtonClick -= ToggleMusic;
        this.view.Value.OnSoundButtonClick -= ToggleSound;
        this.view.Value.OnHighPerformanceButtonClick -= ToggleHighPerformance;
        this.view.Value.OnNotificationButtonClick -= ToggleNotifications;
        this.view.Value.OnSendFeedbackButtonClick -= SendFeedback;
        this.view.Value.OnPrivacyPolicyButtonClick -= OpenPrivacyPolicy;
        this.view.Value.OnRestorePurchaseButtonClick -= RestorePurchase;
        this.view.Value.OnPlatformAutoLoginButtonClick -= TogglePlatformAutoLogin;
        this.view.Value.OnDebuggerButtonClick -= this.OpenDebugger;
        this.view.Value.OnLanguageSelectionButtonClick -= this.OpenLanguageSelectionUI;
        this.view.Value.OnTermsAndConditionsButtonClick -= this.OpenTermsAndConditions;
        this.view.Value.OnRateUsClick -= this.OpenRateUs;
        this.view.Value.OnAchievementButtonClick -= this.OpenAchievements;
        this.view.Value.OnClose -= Disable;
    }

    private void SyncView()
    {
        // The restore purchase button is hidden on every open, whatever the model holds.
        this.view.Value.EnableRestorePurchaseButton(false);
        this.HandleSoundChange(this.model.IsSoundActive);
        this.HandleMusicChange(this.model.IsMusicActive);
        this.HandleHighPerformanceChange(this.model.IsHighPerformanceActive);
        this.HandleNotificationChange(this.model.IsNotificationActive);
        this.HandlePlatformAutoLoginChange(this.model.PlatformAutoLogin);
        // Each handler is called directly with the current value, so the panel is correct even
        // though no change event has fired yet.
        this.HandleLanguageChange();
        this.HandleAppVersion();
        this.HandleDeveloperSettings();
        this.HandleFirebaseAuthState(ApplicationSession.User.FirebaseAuthState);
        // The scroll goes back to the top after the values are written, so each open starts at the
        // first row.
        this.view.Value.ResetScroll();
    }

    private void RestorePurchase()
    {
        // The completion handler is attached before the restore starts, so a completion raised
        // during the RestorePurchase call is still caught.
        this.waitingFeedbackUI.Value.Show();
        this.storeListener.OnRestorePurchaseComplete += HandleRestorePurchaseComplete;
        this.storeListener.RestorePurchase();
    }

    private void HandleRestorePurchaseComplete()
    {
        // The handler detaches itself, so each restore request hides the waiting indicator only
        // once.
        this.storeListener.OnRestorePurchaseComplete -= HandleRestorePurchaseComplete;
        this.waitingFeedbackUI.Value.Hide();
    }

    private void OpenPrivacyPolicy()
    {
        this.model.ShowPrivacyPolicy();
    }

    private void SendFeedback()
    {
        this.model.SendFeedback();
    }

    private void ToggleSound()
    {
        // Passes the negated current value. The checkbox follows through HandleSoundChange if the
        // model raises OnSoundChange, and the other toggles work the same way.
        this.model.ToggleSound(!this.model.IsSoundActive);
    }

    private void ToggleMusic()
    {
        this.model.ToggleMusic(!this.model.IsMusicActive);
    }

    private void ToggleHighPerformance()
    {
        this.model.ToggleHighPerformance(!this.model.IsHighPerformanceActive);
    }

    private void ToggleNotifications()
    {
        this.model.ToggleNotification(!this.model.IsNotificationActive);
    }

    private void TogglePlatformAutoLogin()
    {
        this.model.TogglePlatformAutoLogin(!this.model.PlatformAutoLogin);
    }

    private void HandleNotificationChange(bool active)
    {
        this.view.Value.SetNotificationsActive(active);
    }

    private void HandleHighPerformanceChange(bool active)
    {
        this.view.Value.SetHighPerformanceActive(active);
    }

    private void HandleSoundChange(bool active)
    {
        this.view.Value.SetSoundActive(active);
    }

    private void HandleMusicChange(bool active)
    {
        this.view.Value.SetMusicActive(active);
    }

    private void HandlePlatformAutoLoginChange(bool active)
    {
        this.view.Value.SetPlatformAutoLoginActive(active);
    }

    private void HandleLanguageChange()
    {
        this.view.Value.SetActiveLanguageName(I2.Loc.LocalizationManager.GetLanguageFromCode(this.model.ActiveLanguage, true));
    }

    private void HandleFirebaseAuthState(AuthState state)
    {
        // An AuthState outside these three cases leaves the icon clear and the user id text as it
        // was.
        var color = Color.clear;

        switch (state)
        {
            case AuthState.Disconnected:
                ColorUtility.TryParseHtmlString("#F06374FF", out color);
                // Each case parses its own HTML color literal, and only the connected state shows
                // the platform user id.
                this.view.Value.SetUserIdText("");
                break;
            case AuthState.Connecting:
                ColorUtility.TryParseHtmlString("#FDCA00FF", out color);
                this.view.Value.SetUserIdText("");
                break;
            case AuthState.Connected:
                ColorUtility.TryParseHtmlString("#42D622FF", out color);
                this.view.Value.SetUserIdText(ApplicationSession.User.AuthHandler.PlatformAuth.UserId);
                break;
        }

        this.view.Value.SetFirebaseStatusIconColor(color);
    }

    private void HandleAppVersion()
    {
        this.view.Value.SetVersionText(Application.version);
        // The build number comes from VersionInfo.LoadVersionInfo, which is read again on each
        // open.
        this.view.Value.SetBuildNumberText(VersionInfo.LoadVersionInfo().BuildNumber);
    }

    private void OpenDebugger()
    {
        SRDebug.Instance.ShowDebugPanel(SRDebugger.DefaultTabs.Console, true);
    }

    private void OpenLanguageSelectionUI()
    {
        this.languageSelectionUI.Enable();
    }

    private void HandleDeveloperSettings()
    {
        // Array.IndexOf returns -1 when the id is absent, so the debugger button appears only for
        // listed ids. For example, with DeveloperIds of "a" and "b" and a user id of "b", the
        // index is 1 and the button shows.
        this.view.Value.SetDebuggerButtonActive(Array.IndexOf(this.developerSettings.DeveloperIds, ApplicationSession.User.AuthHandler.PlatformAuth.UserId) >= 0);
    }
    
    private void OpenRateUs()
    {
        this.reviewManager.ForceShowReviewPopup(AskForReviewSource.Settings);
    }

    private void OpenTermsAndConditions()
    {
        this.model.ShowTermsAndConditions();
    }

    private void OpenAchievements()
    {
        Social.ShowAchievementsUI();
    }

    void INonStackableUI.Close()
    {
        this.Disable();
    }

    public void Dispose()
    {
        // RemoveViewListeners reads view.Value, so disposing creates the settings panel if it was
        // never opened. The restore handler is also removed in case a restore is still pending.
        this.RemoveListeners();
        this.RemoveViewListeners();

        this.languageSelectionUI.Disable();

        this.storeListener.OnRestorePurchaseComplete -= HandleRestorePurchaseComplete;
        BaseFullscreenUI.OnUIClosed -= ShowButton;
        BaseFullscreenUI.OnUIOpened -= HideButton;
    }
}
