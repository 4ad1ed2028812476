using Lormero.RemoteConfig;

/// <summary>
/// Exposes the investor reward settings as IInvestorRewardsSettings, using the shared Instance.
/// Each property reads Value at every access and keeps no copy.
/// </summary>
public class RemoteInvestorRewardsSettings : RemoteConfigSettings<InvestorRewardsSettings>, IInvestorRewardsSettings
{
    public static RemoteInvestorRewardsSettings Instance { get; } = new RemoteInvestorRewardsSettings();

    public float StartingCooldown => Value.StartingCooldown;
    public float AutoDismiss => Value.AutoDismiss;
    public float DismissCooldown => Value.DismissCooldown;
    public float AcceptCooldown => Value.AcceptCooldown;
    public int FreeAmount => Value.FreeAmount;
    /// <summary>
    /// The chance comes with min and max amounts for each currency and per-stadium extras, all
    /// passed on unchanged from Value; none of them is checked or clamped here.
    /// </summary>
    public float HardCurrencyChance => Value.HardCurrencyChance;
    public int HardCurrencyAmountMin => Value.HardCurrencyAmountMin;
    public int HardCurrencyAmountMax => Value.HardCurrencyAmountMax;
    public int SoftCurrencyAmountMin => Value.SoftCurrencyAmountMin;
    public int SoftCurrencyAmountMax => Value.SoftCurrencyAmountMax;
    public float ExtraMinPerStadium => Value.ExtraMinPerStadium;
    public float ExtraMaxPerStadium => Value.ExtraMaxPerStadium;
    public int HardCurrencyPrice => Value.HardCurrencyPrice;
}
