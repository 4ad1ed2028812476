/*
 * One hard-currency purchase tile: Setup fills the texts and icon from a product model and keeps
 * that model, and a delayed button click raises OnClick with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HardCurrencyIAPUIView : MonoBehaviour
{
    [SerializeField]
    private TMPro.TextMeshProUGUI rewardText;

    [SerializeField]
    private TMPro.TextMeshProUGUI priceText;

    [SerializeField]
    private Image itemIcon;

    [SerializeField]
    private ButtonBehaviourUI button;

    private HardCurrencyIAPModel product;

    public event System.Action<HardCurrencyIAPModel> OnClick;

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void Setup(HardCurrencyIAPModel product)
    {
        // Kept so the click reports whichever product this tile was last set up with.
        this.product = product;
        rewardText.text = product.RewardText;
        priceText.text = product.PriceText;
        itemIcon.sprite = product.Icon;
    }

    private void RaiseOnClick()
    {
        OnClick(product);
    }
}
