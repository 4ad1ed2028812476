/*
 * Disposable no-ads product offer exposing cooldown multipliers and whether it is active.
 */
using System;

public interface INoAdsModel : IProductOffer, IDisposable {
    float ActiveCooldownMultiplier { get; }
    float CooldownMultiplier { get; }

    bool IsActive();
}
