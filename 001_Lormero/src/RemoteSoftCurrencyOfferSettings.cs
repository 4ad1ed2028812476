using Lormero.RemoteConfig;

/// <summary>
/// Exposes the soft currency offer settings as ICurrencyExchangeOfferSettings: the cooldowns, the
/// dismiss times, the longest time without spending, the exchange entries and a variant flag. Each
/// property reads Value at every access.
/// </summary>
public class RemoteSoftCurrencyOfferSettings : RemoteConfigSettings<SoftCurrencyOfferSettings>, ICurrencyExchangeOfferSettings
{
    public static RemoteSoftCurrencyOfferSettings Instance { get; } = new RemoteSoftCurrencyOfferSettings();

    public float StartingCooldown => Value.StartingCooldown;
    public float AutoDismiss => Value.AutoDismiss;
    public float DismissCooldown => Value.DismissCooldown;
    public float AcceptCooldown => Value.AcceptCooldown;
    public float MaxTimeWithoutSpend => Value.MaxTimeWithoutSpend;
    public float Cooldown => Value.Cooldown;
    public CurrencyExchangeData[] ExchangeSettings => Value.ExchangeSettings;
    public bool UseVariant => Value.UseVariant;
}
