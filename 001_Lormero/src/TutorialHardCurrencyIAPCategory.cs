using System;
using UnityEngine;

/// <summary>
/// Shop category the tutorial shows in place of the hard currency packs, holding one free pack.
/// </summary>
public class TutorialHardCurrencyIAPCategory : MonoBehaviour, IInteractable
{
    [SerializeField] private FreeHardCurrencyIAPView freeIAP;

    public event Action OnClick
    {
        add => freeIAP.OnClick += value;
        remove => freeIAP.OnClick -= value;
    }

    public bool Interactable
    {
        get => freeIAP.Interactable;
        set => freeIAP.Interactable = value;
    }

    public void SetRewardText(string text)
    {
        freeIAP.SetRewardText(text);
    }
}
