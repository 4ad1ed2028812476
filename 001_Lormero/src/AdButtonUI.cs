/*
 * Drives a reward-advert button with three looks: available (the Setup text, icon, green,
 * clickable), free (reward text, no icon, light blue, clickable) and unavailable (no-fill or
 * no-internet text, icon, green, not clickable). OnAdAvailabilityChange chooses between available
 * and unavailable from IsAvailable. It is hooked to the session's availability and connection
 * events only while AutoUpdate is on and the component is enabled. Setup stores the text that the
 * available state draws. Each state can also hide or show one neighbouring sibling in the parent
 * transform unless IgnoreSibling is set.
 */
using Zaldetro.Api;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[RequireComponent(typeof(ButtonBehaviourUI))]
public class AdButtonUI : ColoredButtonUI
{
    private static readonly StaticLocalizedText freeText = new StaticLocalizedText("Generic/generic_get_reward");
    private static readonly StaticLocalizedText watchString = new StaticLocalizedText("Generic/generic_watch");
    private static readonly StaticLocalizedText loadingText = new StaticLocalizedText("Generic/generic_ad_no_fill");
    private static readonly StaticLocalizedText noInternetText = new StaticLocalizedText("Generic/generic_no_internet");


    [SerializeField]
    private Image adIcon = null;

    [SerializeField]
    private bool autoUpdate = false;

    /// <summary>
    /// Label for the available state, set by Setup and null until Setup runs.
    /// </summary>
    private string initialText;

    /// <summary>
    /// Defaults to true, which makes SetSiblingActive do nothing.
    /// </summary>
    public bool IgnoreSibling { get; set; } = true;

    /// <summary>
    /// When set, replaces the localized reward text in the free state.
    /// </summary>
    public string OverrideFreeText { get; set; }

    public bool AutoUpdate
    {
        get => autoUpdate;
        // Turning it on while enabled subscribes and redraws at once. Turning it off, or turning
        // it on while disabled, unsubscribes; OnEnable subscribes later if it is still on.
        set
        {
            if (autoUpdate == value) { return; }
            autoUpdate = value;
            if (value && isActiveAndEnabled)
            {
                AddListeners();
                OnAdAvailabilityChange(isRewarded: false);
            }
            else
            {
                RemoveListeners();
            }
        }
    }

    public TextMeshProUGUI Text => text;

    /// <summary>
    /// Needs both a ready video and a live connection; either missing gives the unavailable state.
    /// </summary>
    private bool IsAvailable => ZaldetroAdvert.VideoIsReady() && ApplicationSession.ConnectionVerifier.HasConnection;

    private void OnEnable()
    {
        if (AutoUpdate)
        {
            AddListeners();
            OnAdAvailabilityChange(isRewarded: false);
        }
    }

    /// <summary>
    /// The state chosen comes from IsAvailable alone, so the same method can handle both session
    /// events.
    /// </summary>
    private void OnAdAvailabilityChange(bool isRewarded = false)
    {
        if (IsAvailable)
        {
            SetAvailableState();
        }
        else
        {
            SetUnavailableState();
        }
    }

    public void Setup()
    {
        // watchString converts to string here, so the default available label is the localized
        // watch text.
        Setup(watchString);
    }

    public void Setup(string initialText)
    {
        this.initialText = initialText;
        OnAdAvailabilityChange(isRewarded: false);
    }

    public void EvaluateState()
    {
        OnAdAvailabilityChange(isRewarded: false);
    }

    public void SetAvailableState()
    {
        text.text = initialText;
        adIcon.SetActive(true);
        SetButtonColor(ButtonColors.Green);
        Button.Interactable = true;
        SetSiblingActive(true);
    }

    public void SetFreeState()
    {
        text.text = OverrideFreeText ?? freeText;
        adIcon.SetActive(false);
        SetButtonColor(ButtonColors.LightBlue);
        Button.Interactable = true;
        SetSiblingActive(false);
    }

    public void SetUnavailableState()
    {
        // With a connection the problem is shown as no advert fill; without one, the no-internet
        // text is shown.
        text.text = ApplicationSession.ConnectionVerifier.HasConnection ? loadingText : noInternetText;
        adIcon.SetActive(true);
        SetButtonColor(ButtonColors.Green);
        Button.Interactable = false;
        SetSiblingActive(true);
    }

    private void AddListeners()
    {
        ApplicationSession.OnAvailabilityChanged += OnAdAvailabilityChange;
        ApplicationSession.ConnectionVerifier.OnConnectionStatusChanged += OnAdAvailabilityChange;
    }

    private void RemoveListeners()
    {
        ApplicationSession.OnAvailabilityChanged -= OnAdAvailabilityChange;
        ApplicationSession.ConnectionVerifier.OnConnectionStatusChanged -= OnAdAvailabilityChange;
    }

    /// <summary>
    /// Unhooking on disable and on destroy keeps the static session events from calling into this
    /// button; removing a handler that is not attached has no effect.
    /// </summary>
    private void OnDisable()
    {
        RemoveListeners();
    }

    private void OnDestroy()
    {
        RemoveListeners();
    }

    /// <summary>
    ///  Trying to show another button making this one disappear. Or viceversa
    ///  Hides sibling or make it visible
    /// </summary>
    private void SetSiblingActive(bool active)
    {
        if (IgnoreSibling)
        {
            return;
        }

        // Takes the previous sibling, and falls back to the next one only when this is the first
        // child. For example, with three children, index 0 toggles child 1 and index 2 also
        // toggles child 1.
        Transform parent = transform.parent;
        int siblingIndex = transform.GetSiblingIndex();
        Transform sibling = siblingIndex > 0 ? parent.GetChild(siblingIndex - 1) : null;
        if (sibling == null && siblingIndex + 1 < parent.childCount)
        {
            sibling = parent.GetChild(siblingIndex + 1);
        }
        if (sibling != null)
        {
            sibling.SetActive(active);
        }
    }
}
