/*
 * Holds the remote-configured amount of hard currency for the daily reward and whether the
 * bonus-ad button is offered; the explicit interface members expose the readonly fields.
 */
using System;
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class DailyRewardSettings : IDailyRewardSettings, IRemoteConfigurable<DailyRewardSettings>,
    IEquatable<DailyRewardSettings>
{
    [JsonProperty] public readonly int DailyRewardHardCurrencyAmount;
    [JsonProperty("enableAdButton")] public readonly bool EnableBonusAd;

    int IDailyRewardSettings.DailyRewardHardCurrencyAmount => DailyRewardHardCurrencyAmount;
    bool IDailyRewardSettings.EnableBonusAd => EnableBonusAd;

    public event Action OnUpdate
    {
        // The empty accessors keep no handlers, so this class never delivers OnUpdate to
        // subscribers.
        add { }
        remove { }
    }

    public DailyRewardSettings(int dailyRewardHardCurrencyAmount, bool enableBonusAd)
    {
        DailyRewardHardCurrencyAmount = dailyRewardHardCurrencyAmount;
        EnableBonusAd = enableBonusAd;
    }

    public bool Equals(DailyRewardSettings other)
    {
        // Value equality over both fields.
        return other != null && DailyRewardHardCurrencyAmount == other.DailyRewardHardCurrencyAmount &&
               EnableBonusAd == other.EnableBonusAd;
    }
}
