/*
 * Serves the currency exchange options from Value through ICurrencyExchangeSettings, using the
 * shared Instance.
 */
using System.Collections.Generic;
using Lormero.RemoteConfig;

public class RemoteCurrencyExchangeSettings : RemoteConfigSettings<CurrencyExchangeSettings>, ICurrencyExchangeSettings
{
    public static RemoteCurrencyExchangeSettings Instance { get; } = new RemoteCurrencyExchangeSettings();

    public IReadOnlyList<CurrencyExchangeData> ExchangeOptions => Value.ExchangeOptions;
}
