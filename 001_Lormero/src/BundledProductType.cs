/// <summary>
/// Tells whether a bundled entry is a product or a currency.
/// </summary>
public enum BundledProductType
{
    Product,
    Currency
}
