/*
 * Shop row for a currency exchange product. Setup stores a view model and copies its price,
 * production time and payout text to the labels. A delayed button click sends that same view model
 * back through OnClick. The view model derives each text on demand from an exchange model and
 * currency generation info.
 */
using System;
using TMPro;
using UnityEngine;

public class CurrencyExchangeUIView : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI priceText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI rewardText;
    [SerializeField] private ButtonBehaviourUI button;

    private CurrencyExchangeViewModel product;
    public event Action<CurrencyExchangeViewModel> OnClick;

    private void Awake()
    {
        button.OnDelayedClick.AddListener(RaiseOnClick);
    }

    public void Setup(CurrencyExchangeViewModel product)
    {
        this.product = product;
        priceText.text = product.PriceText;
        timeText.text = product.ProductionTimeText;
        rewardText.text = product.PayoutText;
    }

    private void RaiseOnClick() => OnClick(product);
}

public class CurrencyExchangeViewModel
{
    public int Id => model.Id;
    /// <summary>
    /// Production time is formatted in hours only.
    /// </summary>
    public string ProductionTimeText => Lormero.Formatters.TimeFormatter.FormatSingleUnit(model.ProductionTime, TimeFormatterUnit.Hours);
    /// <summary>
    /// Price and payout are recomputed from the generation info each time they are read, so they
    /// follow its current state.
    /// </summary>
    public string PriceText => model.GetPrice(generationInfo).ToEmojiString();
    public string PayoutText => model.GetPayout(generationInfo).ToEmojiString();

    private readonly CurrencyExchangeModel model;
    private readonly ICurrencyGenerationInfo generationInfo;

    public CurrencyExchangeViewModel(CurrencyExchangeModel model, ICurrencyGenerationInfo generationInfo)
    {
        this.model = model;
        this.generationInfo = generationInfo;
    }
}
