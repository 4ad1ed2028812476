/*
 * Shop entry for the no-ads product. Setup stores the id and price, and a delayed click raises
 * OnClick with that id.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class NoAdsShopUIElement : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI priceText;
    [SerializeField] private ButtonBehaviourUI button;
    [SerializeField] private Image completeIcon;
    [SerializeField] private Image priceContainer;

    public event Action<string> OnClick;

    public string Id { get; private set; }

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void Setup(string id, string price)
    {
        Id = id;
        priceText.text = price;
    }

    /// <summary>
    /// Marking it complete disables the button and swaps the price for the complete icon; false
    /// restores both.
    /// </summary>
    public void SetCompleteIconActive(bool active)
    {
        button.Interactable = !active;
        completeIcon.SetActive(active);
        priceContainer.SetActive(!active);
    }

    private void RaiseOnClick() => OnClick(Id);
}
