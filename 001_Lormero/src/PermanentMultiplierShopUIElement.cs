/*
 * Shop row for one permanent multiplier. Setup fills in the price, reward and icon and stores the
 * id, and a delayed button click raises OnClick with that id. SetCompleteIconActive swaps the
 * price for a completion icon and disables the button once the item is bought.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PermanentMultiplierShopUIElement : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI rewardText;
    [SerializeField] private TextMeshProUGUI priceText;
    [SerializeField] private Image icon;
    [SerializeField] private ButtonBehaviourUI button;
    [SerializeField] private Image completeIcon;
    [SerializeField] private Image priceContainer;

    public string Id { get; private set; }
    public event Action<string> OnClick;

    void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void Setup(
        string id,
        string price,
        string reward,
        Sprite icon)
    {
        Id = id;
        priceText.text = price;
        rewardText.text = reward;
        this.icon.sprite = icon;
    }

    public void SetCompleteIconActive(bool active)
    {
        // Unlike PermanentUpgradeUIElement, the button stays visible and is only made
        // non-interactable.
        button.Interactable = !active;
        completeIcon.SetActive(active);
        priceContainer.SetActive(!active);
    }

    void RaiseOnClick()
    {
        OnClick(Id);
    }
}
