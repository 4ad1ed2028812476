/*
 * Shows the free hard currency pack's reward text and forwards its button's delayed click as
 * OnClick. Interactable reads and writes the button's own state.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// A free hard currency pack, given by the tutorial.
/// </summary>
public class FreeHardCurrencyIAPView : MonoBehaviour, IInteractable
{
    [SerializeField] private TextMeshProUGUI rewardText;
    [SerializeField] private ButtonBehaviourUI button;

    public event Action OnClick;

    public bool Interactable
    {
        get => button.Interactable;
        set => button.Interactable = value;
    }

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void SetRewardText(string text)
    {
        rewardText.text = text;
    }

    private void RaiseOnClick() => OnClick?.Invoke();
}
