/// <summary>
/// Production multiplier reward settings covering base and max reward time, the multiplier, a hard
/// currency cost and an entrance UI flag.
/// </summary>
public interface IProductionMultiplierSettings {
    float BaseTimeReward { get; }
    float MaxTimeReward { get; }
    float MultiplierReward { get; }
    int HardCurrencyCost { get; }
    bool ShowInEntranceUI { get; }
}
