/// <summary>
/// Where did the player receive an ad reward from.
/// </summary>
public enum AdSource
{
    /// <summary>
    /// Tests is set to -1, so Unknown lands on 0 and remains the default value.
    /// </summary>
    Tests = -1,
    Unknown,
    Hack,
    IdleReward,
    InvestorReward,
    ExtraGuests,
    ExpressRounds,
    ProductionMultiplier,
    CityBoost,
    DailyReward
}
