/*
 * No-ads offer popup. Setup fills the base description and background color, then the title, short
 * description, price and product icon. A delayed click on the accept button raises OnAcceptClick.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NoAdsPopupUIView : BaseOfferPopupUIView
{
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI shortDescriptionText;
    [SerializeField] private TextMeshProUGUI priceText;
    [SerializeField] private Image productIcon;
    [SerializeField] private ButtonBehaviourUI acceptButton;

    public event Action OnAcceptClick;

    protected override void Awake()
    {
        base.Awake();
        acceptButton.OnDelayedClick.AddListener(RaiseOnAcceptClick);
    }

    public void Setup(string title, string description, string shortDescription, string price, Sprite productIcon, FullscreenUIColors backgroundColor)
    {
        base.Setup(description, backgroundColor);
        titleText.text = title;
        shortDescriptionText.text = shortDescription;
        priceText.text = price;
        this.productIcon.sprite = productIcon;
    }

    private void RaiseOnAcceptClick() => OnAcceptClick();
}
