/// <summary>
/// Sources recorded when hard currency is spent, from fuel to super worker offers.
/// </summary>
public enum HardCurrencySpentSource
{
    Fuel,
    Payload,
    LootBox,
    IncomeBoost,
    Research,
    LeaderUpgrade,
    IdleReward,
    Exchange,
    MissionReplace,
    RandomReward,
    InstantBoost,
    SuperWorkerOffer,
}
