/// <summary>
/// Quest categories grouped by city: each city has a reach-stadium and an entrance-efficiency
/// category followed by five ticket-level categories, with three ad-use categories after the first
/// city. Values run 0 to 37 in declaration order, so inserting a member shifts every later number.
/// </summary>
public enum QuestCategoryId
{
	SportsCityReachStadium,
	SportsCityEntranceEfficiencyLevel,
	TennisTicketLevel,
	AthleticsTicketLevel,
	PoolTicketLevel,
	RacingTicketLevel,
	SoccerTicketLevel,
	VipAdUses,
	CityBoostAdUses,
	AdvertisementCampaignAdUses,
	SummerCityReachStadium,
	SummerCityEntranceEfficiencyLevel,
	BeachVolleyTicketLevels,
	BeachSoccerTicketLevel,
	SurfingTicketLevel,
	SailingTicketLevel,
	BmxTicketLevel,
	SnowlandReachStadium,
	SnowlandEntranceEfficiencyLevel,
	SkiingTicketLevel,
	BobsledTicketLevel,
	FigureSkatingTicketLevel,
	HockeyTicketLevel,
	SnowballFightTicketLevel,
	ExtremeTownReachStadium,
	ExtremeTownEntranceEfficiencyLevel,
	ClimbingTicketLevel,
	RaftingTicketLevel,
	SkateboardingTicketLevel,
	ZorbingTicketLevel,
	SkydivingFightTicketLevel,
	SpringTownReachStadium,
	SpringTownEntranceEfficiencyLevel,
	BasketballTicketLevel,
	BaseballTicketLevel,
	EquestrianismTicketLevel,
	GolfTicketLevel,
	AmericanFootballTicketLevel
}

/// <summary>
/// Tab ids for the quest view: Quests is 0, EpicUpgrades 1.
/// </summary>
public enum QuestTabId
{
	Quests,
	EpicUpgrades
}
