/*
 * Disposable offer for longer offline time: catalog offers keyed by id, the active increase, a max
 * offline time and a per-offer lookup.
 */
using System;
using System.Collections.Generic;

public interface IIncreasedOfflineTimeModel : IProductOffer, IDisposable
{
    public IReadOnlyDictionary<string, IncreasedOfflineTimeCatalogData> Offers { get;}
    public float ActiveMaxOfflineTimeIncrease { get; }
    public float MaxOfflineTime { get; }
    float GetMaxOfflineTimeIncreased(string id);
}
