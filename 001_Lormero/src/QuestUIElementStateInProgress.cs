using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Quest row state before the reward is claimed; the claim button raises OnClick.
/// </summary>
public class QuestUIElementStateInProgress : QuestUIElementState
{
    [SerializeField] private ButtonBehaviourUI claimButton;
    [SerializeField] private TextMeshProUGUI rewardText;

    public event Action OnClick;

    public bool Interactable
    {
        get => claimButton.Interactable;
        set => claimButton.Interactable = value;
    }

    private void Awake()
    {
        claimButton.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void Setup(string reward)
    {
        rewardText.text = reward;
    }

    private void RaiseOnClick() => OnClick?.Invoke();
}
