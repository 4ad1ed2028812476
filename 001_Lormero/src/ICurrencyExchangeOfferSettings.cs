/// <summary>
/// Cyclic exchange offer settings: time without spending, cooldown, exchange data and variant flag.
/// </summary>
public interface ICurrencyExchangeOfferSettings : ICyclicOfferSettings
{
    float MaxTimeWithoutSpend { get; }
    float Cooldown { get; }
    CurrencyExchangeData[] ExchangeSettings { get; }
    bool UseVariant { get; }
}
