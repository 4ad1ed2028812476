/*
 * Holds one session's game state as a Json.NET object in opt-in mode, so only members marked
 * JsonProperty are read or written. The JsonConstructor path restores a saved session. It replaces
 * each missing section with a fresh default, except Tutorial and the map id. The parameterless
 * constructor builds a complete default session. ToString dumps the whole state as indented JSON.
 */
using Newtonsoft.Json;

[JsonObject(MemberSerialization.OptIn)]
public class GameSessionData
{
    [JsonProperty]
    public TutorialData Tutorial { get; set; }

    [JsonProperty]
    public readonly AdPlacementsData AdPlacementsData;

    [JsonProperty]
    public MapId ActiveMapId { get; set; }

    [JsonProperty]
    public readonly TimedBoostManagerData TimedBoostManagerData;
    
    [JsonProperty]
    public readonly QuestProgressData QuestData;
    
    [JsonProperty]
    public readonly SportsCalendarData SportsCalendar;

    [JsonProperty]
    public readonly NoAdsData NoAdsData;

    [JsonProperty]
    public readonly DailyRewardData DailyRewardData;

    [JsonProperty]
    public readonly AchievementProgressData AchievementData;

    [JsonProperty]
    public readonly NotificationPermissionData NotificationPermissionData;
    
    [JsonProperty]
    public readonly OfferRepetitionProgressData OfferRepetitionProgress;

    /// <summary>
    /// Used by Json.NET deserialization.
    /// </summary>
    [JsonConstructor]
    public GameSessionData(
        TutorialData tutorial,
        AdPlacementsData adPlacementsData,
        MapId mapId,
        TimedBoostManagerData timedBoostManagerData,
        QuestProgressData questData,
        SportsCalendarData sportsCalendar,
        NoAdsData noAdsData,
        DailyRewardData dailyRewardData,
        AchievementProgressData achievementData,
        NotificationPermissionData notificationPermissionData,
        OfferRepetitionProgressData offerRepetitionProgress)
    {
        // Tutorial is kept as given and may stay null. By contrast, JSON lacking a section such as
        // "NoAdsData" yields a new empty NoAdsData below, so those fields are never null after
        // construction.
        Tutorial = tutorial;
        AdPlacementsData = adPlacementsData ?? new AdPlacementsData();
        ActiveMapId = mapId;
        TimedBoostManagerData = timedBoostManagerData ?? new TimedBoostManagerData();
        QuestData = questData ?? new QuestProgressData();
        SportsCalendar  = sportsCalendar ?? new SportsCalendarData();
        NoAdsData = noAdsData ?? new NoAdsData();
        DailyRewardData = dailyRewardData ?? new DailyRewardData();
        AchievementData = achievementData ?? new AchievementProgressData();
        NotificationPermissionData = notificationPermissionData ?? new NotificationPermissionData();
        OfferRepetitionProgress = offerRepetitionProgress ?? new OfferRepetitionProgressData();
    }

    /// <summary>
    /// Builds the state for a brand-new session. ActiveMapId is not assigned and keeps the default
    /// value of MapId.
    /// </summary>
    public GameSessionData()
    {
        Tutorial = new TutorialData();
        AdPlacementsData = new AdPlacementsData();
        TimedBoostManagerData = new TimedBoostManagerData();
        QuestData = new QuestProgressData();
        SportsCalendar  = new SportsCalendarData();
        NoAdsData = new NoAdsData();
        DailyRewardData = new DailyRewardData();
        AchievementData = new AchievementProgressData();
        NotificationPermissionData = new NotificationPermissionData();
        OfferRepetitionProgress = new OfferRepetitionProgressData();
    }
    
    public override string ToString()
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
    }
}
