/// <summary>
/// Cost payment options: hard currency, an ad, or either of the two.
/// </summary>
public enum DynamicCostType
{
    HardCurrency,
    Ad,
    HardCurrencyOrAd
}
