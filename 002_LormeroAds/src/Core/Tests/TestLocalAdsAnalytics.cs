/*
 * Counts watched ads in memory. Each OnAdWatched adds one, and tests may set the total.
 */
namespace Lormero.Ads.Core.Tests
{
    public class TestLocalAdsAnalytics : ILocalAdsAnalytics
    {
        public int TotalAdsWatched { get; set; }
        
        public void OnAdWatched()
        {
            TotalAdsWatched++;
        }
    }
}
