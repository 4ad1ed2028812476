/*
 * Remote ads analytics extended with one method per tracked game event. Initialize and Login sit
 * beside handlers for exceptions, local versus cloud save conflicts, store transactions via the
 * Unity purchasing Product type, local and push notifications, install genuineness, stadium,
 * prestige and upgrade milestones, quest, schedule and daily rewards, and tutorial and feature
 * steps. Many methods also take the player's current hard currency.
 */
using Lormero.Ads.Core;
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public interface IAnalyticsManager : IRemoteAdsAnalytics
{
    void Initialize();
    void LogException(Exception ex, string description);
    void CloudSaveConflict(GameSaveFile local, GameSaveFile cloud);
    void Login();
    void FocusChange(bool focus);
    void ShopTransactionResult(Product product, string result, int currentHardCurrency);
    void OpenLocalNotification(LocalNotificationType type);
    void OpenPushNotification(string notificationId);
    /// <summary>
    /// Takes the event as an Action to run, not as event data.
    /// </summary>
    void SendSafeEvent(Action evt);
    /// <summary>
    /// Takes the platform genuine result, app id, install mode and installer name together with a
    /// final validity flag.
    /// </summary>
    void GenuineCheck(bool isCheckAvailable, bool unityGenuineResult, string appId, 
        ApplicationInstallMode installMode, string installerName, bool isValid);
    void StadiumBuilt(WorkstationId id, MapId prestigeId, int currentHardCurrency);
    void PrestigeBuilt(MapId id, int currentHardCurrency);
    void AttributionCallback(bool isOrganic);
    void ImprovedStadium(int count);
    void QueueUpgraded(int count);
    void SeatsUpgraded(int count);
    void TestGroup(string group);
    void ProductionMultiply(int adsToComplete);
    void QuestCompleted(string questId);
    void ScheduleBonusCollected(int totalEventCount, int currentHardCurrency, CurrencyInfo reward);
    void ScheduleEventAccepted(string eventId, int totalEvents, int currentEventIndex, 
        int currentHardCurrency);
    void DailyRewardCollected(int prizeAmount, int currentHardCurrency, int streak);
    /// <summary>
    /// One parameterless method per tutorial step, from TutorialStart to TutorialCompleted.
    /// </summary>
    void TutorialStart();
    void TutorialWelcome();
    void TutorialFirstMatch();
    void TutorialStadiumUpgrade();
    void TutorialEntranceUpgrade();
    void TutorialStandReward();
    void TutorialEndCore();
    void TutorialSecondStadiumBuilt();
    void TutorialSecondCityBuilt();
    void TutorialSecondCityVisited();
    void TutorialCompleted();
    void IntroduceQuests();
    void IntroduceSchedule();
    void TutorialCalendarEventTriggered();
    void FirstSportsEventEnd();
    void ShopEpicBegin();
    void ShopEpicEnd();
    void IntroduceAdCampaign();
    void ThirdStadiumBuilt();
    void EndFeatures();
    void EntranceBottleneck();
    void FirstIdleRewardCollected();
    /// <summary>
    /// Permission outcomes for iOS notifications and app tracking transparency, one method each.
    /// </summary>
    void NotificationsEnabledIOS();
    void AppTrackingTransparencyEnabled();
    void AppTrackingTransparencyDisabled();
}
