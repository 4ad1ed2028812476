/*
 * Exposes a read-only list of integers, AdsToNotify, for ad analytics.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lormero.Ads.Core
{
    public interface IAdsAnalyticsSettings
    {
        IReadOnlyList<int> AdsToNotify { get; }
    }
}
