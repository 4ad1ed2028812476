/*
 * Keeps a list of CurrencyExchangeModel objects built from the settings' exchange options, and
 * rebuilds it whenever the settings raise OnUpdate. PromptExchangeCurrency finds an option by id
 * and raises OnExchangeClick with its price and payout for the current currency generation.
 * ExchangeCurrency carries out a trade and earns the payout only after the price is spent. Dispose
 * removes the settings subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CurrencyExchangeManagementModel : IDisposable
{
    public event ExchangeClickHandler OnExchangeClick;
    public event Action OnExchangeComplete;

    public IReadOnlyList<CurrencyExchangeModel> Models => models;
    public ICurrencyGenerationInfo CurrencyGeneration => generationInfoProvider.CurrencyGenerationInfo;

    private readonly ICurrencyExchangeSettings settings;
    private readonly ICurrencyGenerationInfoProvider generationInfoProvider;
    private readonly List<CurrencyExchangeModel> models = new List<CurrencyExchangeModel>();

    public CurrencyExchangeManagementModel(ICurrencyExchangeSettings settings, ICurrencyGenerationInfoProvider generationInfo)
    {
        this.settings = settings;
        generationInfoProvider = generationInfo;
        // The models are built before subscribing, so the list is filled even if OnUpdate never
        // fires.
        UpdateModels();
        settings.OnUpdate += UpdateModels;
    }

    public void ExchangeCurrency(AbsoluteCurrency price, AbsoluteCurrency payout)
    {
        if (!price.Spend())
        {
            return;
        }

        payout.Earn(CurrencyEarnSource.CurrencyExchange);
        OnExchangeComplete?.Invoke();
    }

    public void PromptExchangeCurrency(int id)
    {
        // First throws InvalidOperationException when no model has this id.
        CurrencyExchangeModel model = models.First(x => x.Id == id);

        OnExchangeClick?.Invoke(model.GetPrice(CurrencyGeneration), model.GetPayout(CurrencyGeneration));
    }

    private void UpdateModels()
    {
        models.Clear();
        models.AddRange(settings.ExchangeOptions.Select(x => new CurrencyExchangeModel(x)));
    }

    public void Dispose()
    {
        settings.OnUpdate -= UpdateModels;
    }
}
