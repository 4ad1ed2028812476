/// <summary>
/// Combines ad placement and cyclic offer settings with a hard currency chance, min and max amounts
/// for both currencies, per-stadium extras and a hard currency price.
/// </summary>
public interface IInvestorRewardsSettings : IAdPlacementSettings, ICyclicOfferSettings {
    float HardCurrencyChance { get; }
    int HardCurrencyAmountMin { get; }
    int HardCurrencyAmountMax { get; }
    int SoftCurrencyAmountMin { get; }
    int SoftCurrencyAmountMax { get; }
    float ExtraMinPerStadium { get; }
    float ExtraMaxPerStadium { get; }
    int HardCurrencyPrice { get; }
}
