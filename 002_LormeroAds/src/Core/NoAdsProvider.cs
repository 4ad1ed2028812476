/*
 * Behaves exactly as DummyAdProvider. The separate type lets AdManager.IsNoAdsProvider recognise
 * it.
 */
using Lormero.Ads.Utils;

namespace Lormero.Ads.Core
{
    public class NoAdsProvider : DummyAdProvider
    {
        public NoAdsProvider(ICoroutineRunner runner) : base(runner)
        {
        }
    }
}
