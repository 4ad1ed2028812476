/*
 * Shows the hard currency amount as text and raises OnClick from the button's delayed click;
 * Interactable reads and writes that button's state directly.
 */
using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Hard currency counter; tapping it asks for the shop.
/// </summary>
public class HardCurrencyUIView : MonoBehaviour, IInteractable
{
    [SerializeField] private TextMeshProUGUI text;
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

    public void SetText(string text)
    {
        this.text.text = text;
    }

    private void RaiseOnClick() => OnClick?.Invoke();
}
