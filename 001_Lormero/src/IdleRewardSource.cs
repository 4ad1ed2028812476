/// <summary>
/// Source of an idle reward, either none, an ad or hard currency, with explicit int values 0 to 2.
/// </summary>
public enum IdleRewardSource {
    None = 0,
    Ad = 1,
    HardCurrency = 2,
}
