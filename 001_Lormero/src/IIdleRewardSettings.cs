/// <summary>
/// Idle reward tuning: resume and offline time bounds, reward ratio, currency cost and multipliers.
/// </summary>
public interface IIdleRewardSettings
{
    float MinResumeTime { get; }
    float MinOfflineTime { get; }
    float MaxOfflineTime { get; }
    float RewardRatio { get; }
    int CurrencyCost { get; }
    float CurrencyMultiplier { get; }
    float AdMultiplier { get; }
}
