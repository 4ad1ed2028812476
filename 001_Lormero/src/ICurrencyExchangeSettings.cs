/*
 * Settings exposing currency exchange options and an update event.
 */
using System;
using System.Collections.Generic;

public interface ICurrencyExchangeSettings
{
    event Action OnUpdate;
    IReadOnlyList<CurrencyExchangeData> ExchangeOptions { get; }
}
