using System;
using UnityEngine;

/// <summary>
/// Popup shown when a hard currency spend fails; its button leads to the shop.
/// </summary>
public class NotEnoughHardCurrencyPopupUIView : OverlayedCloseableUI
{
    [SerializeField] private ButtonBehaviourUI shopButton;

    public event Action OnShopButtonClick;

    protected override void Awake()
    {
        base.Awake();
        shopButton.OnDelayedClick.AddListener(RaiseOnShopButtonClick);
    }

    private void RaiseOnShopButtonClick() => OnShopButtonClick?.Invoke();
}
