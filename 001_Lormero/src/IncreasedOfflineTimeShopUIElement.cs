/*
 * Shop entry for an offline time product. Setup stores the id and fills the price, reward and
 * icon, and a delayed click raises OnClick with the stored id.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IncreasedOfflineTimeShopUIElement : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI rewardText;
    [SerializeField] private TextMeshProUGUI priceText;
    [SerializeField] private Image icon;
    [SerializeField] private ButtonBehaviourUI button;
    [SerializeField] private Image completeIcon;
    [SerializeField] private Image priceContainer;

    public event Action<string> OnClick;

    public string Id { get; private set; }

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void Setup(string id, string price, string reward, Sprite icon)
    {
        Id = id;
        priceText.text = price;
        rewardText.text = reward;
        this.icon.sprite = icon;
    }

    /// <summary>
    /// A completed entry becomes non-interactive and swaps its price for the complete icon; passing
    /// false reverses all three.
    /// </summary>
    public void SetCompleteIconActive(bool active)
    {
        button.Interactable = !active;
        completeIcon.SetActive(active);
        priceContainer.SetActive(!active);
    }

    private void RaiseOnClick() => OnClick(Id);
}
