/// <summary>
/// Maps the current map score linearly onto a guests-per-minute rate between the map's minimum and
/// maximum settings, recomputing it on every call.
/// </summary>
public class ScoreBasedGuestRateCalculator : IGuestRateCalculator, IGuestRate
{
    public float GuestRatePerMinute => EvaluateGuestRatePerMinute();

    private readonly MapGuestSettingsData mapGuestSettings;
    private readonly IMapScoreModel mapScoreModel;

    public ScoreBasedGuestRateCalculator(MapGuestSettingsData mapGuestSettings, IMapScoreModel mapScoreModel)
    {
        this.mapGuestSettings = mapGuestSettings;
        this.mapScoreModel = mapScoreModel;
    }
    
    public float EvaluateGuestRatePerMinute()
    {
        var min = mapGuestSettings.GuestRateMin;
        var max = mapGuestSettings.GuestRateMax;
        var scorePerMinute = mapScoreModel.Score;
        // Example: min 2, max 10 and MaxScore 1000 give 0.008 per point, so a score of 500 yields
        // 2 + 500 × 0.008 = 6.
        var rateMultiplier = (max - min) / mapGuestSettings.MaxScore;
        // The result is not clamped: a score above MaxScore gives more than max, so 1500 yields
        // 14.
        return min + scorePerMinute * rateMultiplier;
    }
}
