/*
 * Shows a notification-permission popup with a title, a description, an accept button and a reject
 * button that can be hidden, and re-raises each button's delayed click as a plain C# event for
 * whoever owns the popup.
 */
using System;
using UnityEngine;

public class AskForNotificationPermissionPopupUIView : OverlayedCloseableUI
{
    [SerializeField]
    private ButtonBehaviourUI acceptButton;

    [SerializeField]
    private ButtonBehaviourUI rejectButton;

    [SerializeField]
    private TMPro.TextMeshProUGUI titleText;

    [SerializeField]
    private TMPro.TextMeshProUGUI descriptionText;

    /// <summary>
    /// Tapping the overlay outside the popup does not close it, so the user has to answer through
    /// one of the two buttons.
    /// </summary>
    protected override bool EnableOverlayClose => false;

    public event Action OnAcceptClick;

    public event Action OnRejectClick;

    protected override void Awake()
    {
        base.Awake();
        // Listeners go on the delayed click rather than an immediate one, so the events fire only
        // after the button's own click handling has run.
        acceptButton.OnDelayedClick.AddListener(RaiseOnAcceptClick);
        rejectButton.OnDelayedClick.AddListener(RaiseOnRejectClick);
    }

    public void SetTitle(string title)
    {
        titleText.text = title;
    }

    public void SetDescription(string description)
    {
        descriptionText.text = description;
    }

    public void SetRejectButtonActive(bool active)
    {
        rejectButton.SetActive(active);
    }

    private void RaiseOnAcceptClick()
    {
        this.OnAcceptClick();
    }

    private void RaiseOnRejectClick()
    {
        this.OnRejectClick();
    }
}
