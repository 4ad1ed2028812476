/// <summary>
/// Invalid is -1, so real kinds run from 0 (IdleRewardCap) to 7 (DailyReward).
/// </summary>
public enum LocalNotificationType
{
	Invalid = -1,
	IdleRewardCap = 0,
	DailyReturn,
	ProductionMultiplier,
	BetweenTennisAndAthletics,
	BetweenTennisAndAthleticsExtra,
	BetweenAthleticsAndPool,
	SportsCalendarScheduleReady,
	DailyReward
}
