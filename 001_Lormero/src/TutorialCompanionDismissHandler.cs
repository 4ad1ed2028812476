/// <summary>
/// Dismiss callback taking an instantHide flag, alongside the tutorial step ids.
/// </summary>
public delegate void TutorialCompanionDismissHandler(bool instantHide);

/// <summary>
/// Main steps run 0 (Welcome) to 8 (PrestigeCompleted); helper steps start at 102, so
/// EntranceBottleneck is 102 and CityManagementUnlock is 107.
/// </summary>
public enum TutorialStepId
{
    Invalid = -1,
    // Tutorial steps
    Welcome = 0,
    Start = 1,
    FirstGuests,
    StadiumUpgrade,
    EntranceUpgrade,
    TimedGenerator,
    FinalExplanation,
    BuildSecondStadium,
    FirstPrestige,
    PrestigeCompleted,
    EntranceBottleneck = 102,
    QuestsUnlock,
    ScheduleUnlock,
    AdvertisementCampaignUnlock,
    ShopEpicUpgrade,
    CityManagementUnlock
}
