/*
 * Declares an empty class with no members of its own.
 */
using Lormero.Ads.Core;

namespace Lormero.Ads.Core.Tests
{
    public class TestAdsAnalytics
    {
    }
}
