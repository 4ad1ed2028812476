/*
 * Disposable ad placement keyed by ad source, counting uses and signalling granted rewards.
 */
using Lormero.Ads.Core;
using System;

public interface IAdPlacementModel : IDisposable
{
    event Action OnRewardGranted;

    AdSource Id { get; }
    public int UseCount { get; }
    void AcceptOffer();
}
