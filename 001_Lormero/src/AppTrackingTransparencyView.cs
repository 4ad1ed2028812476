using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Pre-prompt explaining ad tracking; its one button goes on to the platform's permission request.
/// </summary>
public class AppTrackingTransparencyView : OverlayedCloseableUI
{
    [SerializeField] private ButtonBehaviourUI continueButton;
    [SerializeField] private TextMeshProUGUI descriptionText;

    /// <summary>
    /// Tapping the overlay does not close this popup; the player must use the button.
    /// </summary>
    protected override bool EnableOverlayClose => false;

    public event Action OnClick;

    protected override void Awake()
    {
        base.Awake();
        continueButton.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void SetText(string text)
    {
        descriptionText.text = text;
    }

    private void RaiseOnClick()
    {
        OnClick?.Invoke();
    }
}
