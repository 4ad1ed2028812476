using System.Collections.Generic;
using Lormero.Ads.Core;

/// <summary>
/// The ad watch counts that are reported, from the game's analytics constants.
/// </summary>
public class AdsAnalyticsSettings : IAdsAnalyticsSettings
{
	public IReadOnlyList<int> AdsToNotify => Settings.AnalyticsSettings.ADS_WATCHED;
}
