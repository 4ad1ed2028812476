/// <summary>
/// Callback for an exchange click, passed the from and to AbsoluteCurrency values.
/// </summary>
public delegate void ExchangeClickHandler(AbsoluteCurrency from, AbsoluteCurrency to);
