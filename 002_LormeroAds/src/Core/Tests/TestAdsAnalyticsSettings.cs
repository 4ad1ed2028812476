/*
 * Test analytics settings whose AdsToNotify list starts empty and can be filled or replaced by a
 * test.
 */
using System.Collections.Generic;

namespace Lormero.Ads.Core.Tests
{
    public class TestAdsAnalyticsSettings : IAdsAnalyticsSettings
    {
        public List<int> AdsToNotifyOverride { get; set; } = new List<int>();

        public IReadOnlyList<int> AdsToNotify => AdsToNotifyOverride;
    }
}
