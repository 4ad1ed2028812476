/*
 * Disposable permanent multiplier offer with catalog offers keyed by string id, the active
 * multiplier and a multiplier lookup by id.
 */
using System.Collections.Generic;
using System;

public interface IPermanentMultiplierModel : IProductOffer, IDisposable {
    IReadOnlyDictionary<string, PermanentMultiplierCatalogData> Offers { get;}
    float ActiveMultiplier { get;}

    float GetMultiplier(string id);
}
