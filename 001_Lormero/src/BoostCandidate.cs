/*
 * Immutable value pairing a timed boost activation with the DateTime it is keyed by.
 */
using System;

public readonly struct BoostCandidate
{
    public readonly DateTime KeyTime;
    public readonly TimedBoostActivation Boost;

    public BoostCandidate(DateTime keyTime, TimedBoostActivation boost)
    {
        KeyTime = keyTime;
        Boost = boost;
    }
}
