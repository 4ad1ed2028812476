/*
 * Disposable product offer spanning one or several IAP ids, with an id membership check.
 */
using System;
using System.Collections.Generic;

public interface IBundleOfferModel : IProductOffer, IDisposable
{
    string IAPId { get; }
    IReadOnlyCollection<string> IAPIds { get; }
    bool ContainsId(string id);
}
