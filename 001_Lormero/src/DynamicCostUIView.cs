/*
 * Shows a cost as an ad button, a currency button or both, and forwards each button's delayed
 * click as its own event. Interactable sets both buttons together.
 */
using System;
using UnityEngine;

/// <summary>
/// Cost shown as an ad button, a currency button, or both, by cost type.
/// </summary>
public class DynamicCostUIView : MonoBehaviour, IInteractable
{
    [SerializeField] private AdButtonUI adButton;
    [SerializeField] private CurrencyButtonUI currencyButton;

    public AdButtonUI AdButton => adButton;

    public event Action OnAdButtonClick;
    public event Action OnCurrencyButtonClick;

    public bool Interactable
    {
        // The view counts as interactable if either button is.
        get => adButton.Interactable || currencyButton.Interactable;
        set
        {
            adButton.Interactable = value;
            currencyButton.Interactable = value;
        }
    }

    private void Awake()
    {
        adButton.Button.OnDelayedClick.AddListener(() => OnAdButtonClick?.Invoke());
        currencyButton.OnDelayedClick.AddListener(() => OnCurrencyButtonClick?.Invoke());
    }

    public void Setup(DynamicCostType costType, AbsoluteCurrency cost, bool noAds)
    {
        // Ad shows only the ad button, HardCurrency only the currency button, and any other cost
        // type shows both.
        bool showAd = costType != DynamicCostType.HardCurrency;
        bool showCurrency = costType != DynamicCostType.Ad;

        adButton.SetActive(showAd);
        currencyButton.SetActive(showCurrency);

        if (showAd)
        {
            // With no-ads owned, the ad button is shown in its free state and no ad is set up.
            if (noAds)
            {
                adButton.SetFreeState();
            }
            else
            {
                adButton.Setup();
            }
        }

        if (showCurrency)
        {
            currencyButton.SetPrice(CurrencyInfo.FromAbsoluteCurrency(cost));
            // The price is set from the absolute cost, and the emoji name comes from the cost's
            // map and currency type.
            currencyButton.Setup(CurrencyInfo.GetEmojiName(cost.MapId, cost.Type), true);
        }
    }
}
