/// <summary>
/// Tags where earned currency came from; Unknown is 0, so an unset value reads as Unknown.
/// </summary>
public enum CurrencyEarnSource
{
    Unknown,
    Shop,
    Hack,
    Workstation,
    IdleReward,
    InvestorRewards,
    TimedGenerator,
    ExpressRounds,
    Tutorial,
    Prestige,
    Quests,
    Calendar,
    DailyReward,
    CurrencyExchange,
    RewardedVideo
}
