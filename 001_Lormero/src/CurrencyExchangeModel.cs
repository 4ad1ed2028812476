/// <summary>
/// One shop exchange option; soft amounts are seconds of the map's total production, resolved at
/// the time of asking.
/// </summary>
public class CurrencyExchangeModel
{
    private readonly CurrencyExchangeData data;

    public int Id => data.Id;

    /// <summary>
    /// Seconds of production the soft side of the exchange is worth.
    /// </summary>
    public double ProductionTime => data.PayoutType == CurrencyType.Soft ? data.PayoutAmount : data.PriceAmount;

    public CurrencyExchangeModel(CurrencyExchangeData data)
    {
        this.data = data;
    }

    public AbsoluteCurrency GetPrice(ICurrencyGenerationInfo generationInfo)
    {
        return AbsoluteCurrency.FromRelativeCurrency(generationInfo, data.PriceAmount, data.PriceType);
    }

    public AbsoluteCurrency GetPayout(ICurrencyGenerationInfo generationInfo)
    {
        return AbsoluteCurrency.FromRelativeCurrency(generationInfo, data.PayoutAmount, data.PayoutType);
    }
}
