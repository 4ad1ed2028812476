/*
 * Daily reward popup with a plain accept button and an ad button, each forwarding its delayed
 * click to its own event. It has two modes. In free mode only the ad button shows, with a free
 * label, and it stops updating itself. In default mode both buttons show and the ad button
 * re-evaluates its state.
 */
using System;
using TMPro;
using UnityEngine;

public class DailyRewardPopupUIView : OverlayedCloseableUI
{
    [SerializeField] private TextMeshProUGUI rewardText;
    [SerializeField] private ButtonBehaviourUI acceptButton;
    [SerializeField] private AdButtonUI adButton;
    public event Action OnAcceptClick;
    public event Action OnAdButtonClick;

    protected override bool EnableOverlayClose => false;

    protected override void Awake()
    {
        base.Awake();
        acceptButton.OnDelayedClick.AddListener(RaiseOnAcceptClick);
        adButton.Button.OnDelayedClick.AddListener(RaiseOnAdButtonClick);
        adButton.Setup();
    }

    public void SetRewardText(string reward) => rewardText.text = reward;
    public void SetAdButtonActive(bool active) => adButton.SetActive(active);
    public void SetAsFreeReward(string freeText)
    {
        acceptButton.SetActive(false);
        adButton.OverrideFreeText = freeText;
        adButton.SetFreeState();
        adButton.AutoUpdate = false;
    }

    /// <summary>
    /// Undoes SetAsFreeReward: the ad button's text is set up again and its automatic updates
    /// resume.
    /// </summary>
    public void SetAsDefaultReward(string adRewardText)
    {
        adButton.Setup(adRewardText);
        acceptButton.SetActive(true);
        adButton.SetAvailableState();
        adButton.AutoUpdate = true;
        adButton.EvaluateState();
    }

    private void RaiseOnAcceptClick() => OnAcceptClick();
    private void RaiseOnAdButtonClick() => OnAdButtonClick();
}
