/*
 * The settings panel view. It turns button and checkbox clicks into plain events for
 * SettingsUIController and exposes setters that write checkbox states, texts, the status icon
 * color and the scroll position. Button clicks arrive through each button's OnDelayedClick and
 * checkbox clicks through their OnClick, and both are hooked once in Awake. It holds no settings
 * state of its own; the controller pushes every value in through the setters.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingsUIView : BaseFullscreenUI
{
    /// <summary>
    /// Of these references, Awake treats only sendFeedback and privacyPolicy as optional. The other
    /// buttons and checkboxes it uses must be assigned.
    /// </summary>
    [SerializeField] private ScrollRect scrollRect = default;
    [SerializeField] private Checkbox musicToggle = default;
    [SerializeField] private Checkbox soundToggle = default;
    [SerializeField] private Checkbox highPerformanceToggle = default;
    [SerializeField] private Checkbox notificationToggle = default;
    [SerializeField] private Checkbox platformAutoLoginToggle = default;
    [SerializeField] private ButtonBehaviourUI sendFeedback = default;
    [SerializeField] private ButtonBehaviourUI privacyPolicy = default;
    [SerializeField] private ButtonBehaviourUI restorePurchase = default;
    [SerializeField] private ButtonBehaviourUI debuggerButton = default;
    [SerializeField] private ButtonBehaviourUI languageSelectionButton = default;
    [SerializeField] private ButtonBehaviourUI termsAndConditions = default;
    [SerializeField] private ButtonBehaviourUI rateUs = default;
    [SerializeField] private ButtonBehaviourUI achievements = default;
    [SerializeField] private TextMeshProUGUI activeLanguageText = default;
    [SerializeField] private TextMeshProUGUI userIdText = default;
    [SerializeField] private TextMeshProUGUI versionText = default;
    [SerializeField] private TextMeshProUGUI buildNumberText = default;
    [SerializeField] private Image firebaseStatusIcon = default;

    public event Action OnMusicButtonClick;
    public event Action OnSoundButtonClick;
    public event Action OnHighPerformanceButtonClick;
    public event Action OnNotificationButtonClick;
    public event Action OnSendFeedbackButtonClick;
    public event Action OnPrivacyPolicyButtonClick;
    public event Action OnRestorePurchaseButtonClick;
    public event Action OnPlatformAutoLoginButtonClick;
    public event Action OnDebuggerButtonClick;
    public event Action OnLanguageSelectionButtonClick;
    public event Action OnTermsAndConditionsButtonClick;
    public event Action OnRateUsClick;
    public event Action OnAchievementButtonClick;

    protected override void Awake()
    {
        base.Awake();

        // Unity's bool conversion is false for an unassigned or destroyed object, so a panel
        // without these two buttons skips their listeners.
        if (this.sendFeedback)
        {
            this.sendFeedback.OnDelayedClick.AddListener(this.RaiseSendFeedbackButtonClick);
        }

        if (this.privacyPolicy)
        {
            this.privacyPolicy.OnDelayedClick.AddListener(this.RaisePrivacyPolicyButtonClick);
        }

        // Buttons report through OnDelayedClick via AddListener, and these six button references
        // are used without a check.
        this.restorePurchase.OnDelayedClick.AddListener(this.RaiseOnRestorePurchaseButtonClick);
        this.debuggerButton.OnDelayedClick.AddListener(RaiseOnDebuggerButtonClick);
        this.languageSelectionButton.OnDelayedClick.AddListener(RaiseLanguageSelectionClick);
        this.achievements.OnDelayedClick.AddListener(this.RaiseOnAchievementButtonClick);
        this.termsAndConditions.OnDelayedClick.AddListener(this.RaiseTermsAndConditions);
        this.rateUs.OnDelayedClick.AddListener(this.RaiseRateUs);

        // Each lambda reads the event when a click happens, not when Awake runs, so handlers the
        // controller adds after Awake still receive the click.
        this.soundToggle.OnClick += () => this.OnSoundButtonClick();
        this.musicToggle.OnClick += () => this.OnMusicButtonClick();
        this.highPerformanceToggle.OnClick += () => this.OnHighPerformanceButtonClick();
        this.notificationToggle.OnClick += () => this.OnNotificationButtonClick();
        this.platformAutoLoginToggle.OnClick += () => this.OnPlatformAutoLoginButtonClick();
    }

    public void SetNotificationsActive(bool active)
    {
        // The setters only change what the checkbox shows; the actual setting value comes from the
        // controller.
        this.notificationToggle.Selected = active;
    }

    public void SetHighPerformanceActive(bool active)
    {
        this.highPerformanceToggle.Selected = active;
    }

    public void SetSoundActive(bool active)
    {
        this.soundToggle.Selected = active;
    }

    public void SetMusicActive(bool active)
    {
        this.musicToggle.Selected = active;
    }

    public void SetPlatformAutoLoginActive(bool active)
    {
        this.platformAutoLoginToggle.Selected = active;
    }

    public void EnableRestorePurchaseButton(bool active)
    {
        this.restorePurchase.SetActive(active);
    }

    public void SetActiveLanguageName(string language)
    {
        // Receives a display name, not a language code; the controller converts the code with
        // GetLanguageFromCode first.
        this.activeLanguageText.text = language;
    }

    public void SetUserIdText(string text)
    {
        this.userIdText.text = text;
    }

    public void SetVersionText(string text)
    {
        this.versionText.text = text;
    }

    public void SetBuildNumberText(string text)
    {
        this.buildNumberText.text = text;
    }

    public void SetDebuggerButtonActive(bool active)
    {
        // The button stays hidden unless the controller finds the user id in the developer id
        // list.
        this.debuggerButton.SetActive(active);
    }

    public void SetFirebaseStatusIconColor(Color color)
    {
        // The controller passes a clear color for any auth state it does not map.
        this.firebaseStatusIcon.color = color;
    }

    public void ResetScroll()
    {
        // A vertical normalized position of 1 is the top of the scroll content, and 0 is the
        // bottom.
        this.scrollRect.verticalNormalizedPosition = 1f;
    }

    private void RaiseOnRestorePurchaseButtonClick()
    {
        // The Raise methods invoke events without a null check, so they rely on
        // SettingsUIController having subscribed. It does so when the panel is first created
        // through its Lazy, before Open.
        this.OnRestorePurchaseButtonClick();
    }

    private void RaisePrivacyPolicyButtonClick()
    {
        this.OnPrivacyPolicyButtonClick();
    }

    private void RaiseSendFeedbackButtonClick()
    {
        this.OnSendFeedbackButtonClick();
    }

    private void RaiseOnDebuggerButtonClick()
    {
        this.OnDebuggerButtonClick();
    }

    private void RaiseLanguageSelectionClick()
    {
        this.OnLanguageSelectionButtonClick();
    }

    private void RaiseTermsAndConditions()
    {
        this.OnTermsAndConditionsButtonClick();
    }

    private void RaiseRateUs()
    {
        this.OnRateUsClick();
    }

    private void RaiseOnAchievementButtonClick()
    {
        this.OnAchievementButtonClick();
    }
}
