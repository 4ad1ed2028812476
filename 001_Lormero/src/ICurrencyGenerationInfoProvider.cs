/// <summary>
/// Exposes the current currency generation info.
/// </summary>
public interface ICurrencyGenerationInfoProvider
{
    ICurrencyGenerationInfo CurrencyGenerationInfo { get; }
}
