/*
 * Sends gameplay, ad, store, notification and tutorial analytics events through one shared path.
 * Each public method wraps its work in SendSafeEvent, which drops the event while a save migration
 * is running and logs any exception instead of letting it escape. The method builds a parameter
 * dictionary and calls SendEvent, often twice: once under a fixed name with details, and once
 * under a name built from its arguments that carries only defaultParams. SendEvent stamps the user
 * and version fields, then schedules dispatch on the main thread. There, an application flagged as
 * not genuine is suppressed unless forceSend is set.
 */
using Newtonsoft.Json;
using Lormero.Ads.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine;
using Lormero.Ads.Utils;
public class AnalyticsManager : IAnalyticsManager, Lormero.Ads.Core.IRemoteAdsAnalytics
{
    private static IAnalyticsManager _instance;
    /// <summary>
    /// Created lazily on first access and handed out through the interface, so callers share one
    /// instance.
    /// </summary>
    public static IAnalyticsManager Instance { get => _instance ?? (_instance = new AnalyticsManager()); }

    public const string SUCCESS = "success";
    public const string UNKNOWN = "unknown";
    /// <summary>
    /// Used only as the initial capacity of the event dictionaries. A dictionary still grows past
    /// this, so it is not a limit on the number of parameters.
    /// </summary>
    public const int MAX_DICT_SIZE = 10;
    public const int MIN_DICT_SIZE = 2;

    private static readonly AnalyticsCrashHandler crashHandler = new AnalyticsCrashHandler();

    private static readonly Dictionary<string, object> emptyDictionary = new Dictionary<string, object>(MIN_DICT_SIZE);
    /// <summary>
    /// Its values are read once, when the type is initialized, so user_id here keeps whatever was
    /// stored at that moment. SendEvent recognises this exact instance by reference and does not
    /// rewrite it.
    /// </summary>
    private static readonly Dictionary<string, object> defaultParams = new Dictionary<string, object>(MIN_DICT_SIZE)
    {
        {"user_id", Persistence.GetLastKnownUserId() ?? ""},
        {"version_number", ApplicationSession.Version}
    };

    public void Initialize()
    {

    }

    public void LogException(Exception ex, string description) => SendSafeEvent(() =>
    {
        // Replaces that marker text with "<>" to shorten the trace. If ex.StackTrace is null, as
        // for an exception that was never thrown, this call throws, SendSafeEvent catches it, and
        // nothing is sent.
        string stackTraceTrimmed = ex.StackTrace.Replace("<00000000000000000000000000000000>", "<>");
        // Caps the trace at 500 characters. Mathf.Min keeps Substring in range for shorter traces,
        // for example a 120-character trace stays whole.
        stackTraceTrimmed = stackTraceTrimmed.Substring(0, Mathf.Min(stackTraceTrimmed.Length, 500));
        Dictionary<string, object> exceptionParams = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            { "message", ex.Message},
            { "stack_trace", stackTraceTrimmed }
        };
        // The comment key is added only when a description is given, so a null description leaves
        // two parameters before SendEvent adds its own.
        if (description != null)
            exceptionParams.Add("comment", description);
        Debug.LogError($"LogException Type: {ex?.GetType()}");
        //Crashlytics
        ApplicationSession.Firebase?.Crashlytics.LogException(ex);
        //Analytics
        SendEvent("LogException", exceptionParams, Analytics.Default, true);
    });
    public void AdStarted(string adNetwork, string source)
    {
        // Read at call time, before SendSafeEvent's migration check and try block, so the lambda
        // uses the session that was current when the ad started.
        GameSession currentGameSession = GameSession.Current;
        SendSafeEvent(() =>
        {

            // A null source interpolates as an empty string, which makes this name "AdStarted",
            // the same as the detailed event. With source "Shop" it becomes "AdStartedShop".
            string eventName = $"AdStarted{source}";
            string adNetworkValue = adNetwork ?? UNKNOWN;
            Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
            {
                {"ad_network", adNetworkValue ?? UNKNOWN },
                {"total_time_played", currentGameSession.Analytics.TotalTimePlayed },
                { "ad_source", source}
            };
            SendEvent("AdStarted", customData);
            // The per-source event carries only the shared user and version parameters.
            SendEvent(eventName, defaultParams);
        });
    }
    public void AdRewarded(string adNetwork, string source)
    {
        GameSession currentGameSession = GameSession.Current;
        SendSafeEvent(() =>
        {
            // Same naming rule as AdStarted: with source "Shop" this is "AdRewardedShop".
            string eventName = $"AdRewarded{source}";
            string adNetworkValue = adNetwork ?? UNKNOWN;
            Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
            {
                {"ad_network", adNetworkValue ?? UNKNOWN },
                {"ad_source", source},
                {"total_ads_watched", currentGameSession.Analytics.TotalAdsWatched },
                {"total_time_played", currentGameSession.Analytics.TotalTimePlayed },
            };
            SendEvent("AdRewarded", customData);
            SendEvent(eventName, defaultParams);
        });
    }

    public void AdFail(string adNetwork, string description) => SendSafeEvent(() =>
    {
        string adNetworkValue = adNetwork ?? UNKNOWN;
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            {"ad_network", adNetworkValue },
            {"ad_description", description ?? "" }
        };
        SendEvent("AdFail", customData);
    });
    public void CloudSaveConflict(GameSaveFile local, GameSaveFile cloud) => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            {"local_date_utc", local.Metadata.UpdatedTimeUtc.ToString("g") },
            {"local_deviceId", local.Metadata.DeviceId },
            {"cloud_date_utc", cloud.Metadata.UpdatedTimeUtc.ToString("g") },
            {"cloud_deviceId", cloud.Metadata.DeviceId }
        };
        SendEvent("CloudSaveConflict", customData);
    });
    public void Login() => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            //Nothing yet
        };
        SendEvent("Login", customData);
    });
    public void FocusChange(bool focus) => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            { "focus", focus }
        };
        SendEvent("FocusChange", customData);
    });
    public void ShopTransactionResult(UnityEngine.Purchasing.Product product, string result, int currentHardCurrency) => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            {"product_id", product.definition.id},
            {"purchase_result", result },
            {"hc_current", currentHardCurrency }
        };

        // The only event in this class whose listeners include Unity; the others use
        // Analytics.Default.
        SendEvent("StoreTransactionResult", customData, Analytics.Firebase | Analytics.Flurry | Analytics.Unity);
    });
    public void AdsWatched(int count) => SendSafeEvent(() =>
    {
        // The count becomes part of the event name, for example 3 gives "AdsWatched3", with no
        // extra parameters.
        SendEvent($"AdsWatched{count}", emptyDictionary);
    });
    public void GenuineCheck(
            bool isCheckAvailable,
            bool unityGenuineResult,
            string appId,
            ApplicationInstallMode installMode,
            string installerName,
            bool isValid) => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            { "is_check_available", isCheckAvailable }, //Android specific
            { "unity_genuine_result", unityGenuineResult }, //Unity genuine check result
            { "app_id", appId }, //things like "original-checksum;original-signature"
            { "install_mode", installMode.ToString() }, //should be store
            { "installer_name", installerName}, //should be com.android.vending
            { "is_valid", isValid}
        };

        // Sent with forceSend, so the result of the check is reported even when the application is
        // already flagged as not genuine.
        SendEvent("GenuineCheck", customData, Analytics.Default, true);
    });
    public void OpenLocalNotification(LocalNotificationType type) => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            { "notification_id", type.ToString() },
            { "local_timestamp", DateTime.Now.ToUnixTimestamp() },
        };
        SendEvent("OpenLocalNotification", customData);
    });

    public void OpenPushNotification(string notificationId) => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            { "notification_id", notificationId },
            { "local_timestamp", DateTime.Now.ToUnixTimestamp() },
        };
        SendEvent("OpenPushNotification", customData);
    });

    public void AttributionCallback(bool isOrganic) => SendSafeEvent(() =>
    {
        // A bool interpolates as "True" or "False", giving "AttributionOrganicTrue" or
        // "AttributionOrganicFalse".
        var eventName = $"AttributionOrganic{isOrganic}";
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            {"isOrganic", isOrganic }
        };
        SendEvent("AttributionOrganic", customData);
        SendEvent(eventName, defaultParams);
    });
    public void AppTrackingTransparencyEnabled() => SendSafeEvent(() =>
    {
        SendEvent("AppTrackingTransparencyEnabled", emptyDictionary);
    });
    public void AppTrackingTransparencyDisabled() => SendSafeEvent(() =>
    {
        SendEvent("AppTrackingTransparencyDisabled", emptyDictionary);
    });
    public void TestGroup(string group) => SendSafeEvent(() =>
    {
        // A null group concatenates as empty, giving just "TestGroup".
        SendEvent("TestGroup" + group, defaultParams);
    });
    /// <summary>
    /// Every public event goes through here. While GameSaveMigration reports a migration in
    /// progress, the action is skipped entirely rather than queued, so those events are lost.
    /// </summary>
    public void SendSafeEvent(Action evt)
    {
        try
        {
            if (GameSaveMigration.IsMigrationInProgress)
                return;

            evt();
        }
        catch (Exception ex)
        {
            //If analytics fail gracefully
            Debug.LogException(ex);
        }
    }
    /// <summary>
    /// Flag values are powers of two so they can be combined with |. Default is Firebase | Flurry,
    /// which is 6. All is -1, which sets every bit and so includes each listener.
    /// </summary>
    [Flags]
    public enum Analytics
    {
        None = 0,
        /// <summary>
        /// will notify firebase analytics
        /// </summary>
        Firebase = 2,
        /// <summary>
        /// will notify flurry analytics
        /// </summary>
        Flurry = 4,
        /// <summary>
        /// will notify facebook analytics
        /// </summary>
        Facebook = 8,
        /// <summary>
        /// will notify unity analytics
        /// </summary>
        Unity = 16,
        /// <summary>
        /// will notify firebase, flurry analytics
        /// </summary>
        Default = Firebase | Flurry,
        /// <summary>
        /// will notify all analytics
        /// </summary>
        All = -1,
    }

    private static void SendEvent(string eventName, Dictionary<string, object> customParams, Analytics listeners = Analytics.Default, bool forceSend = false)
    {

        // This is a reference check: any dictionary other than defaultParams, including the shared
        // emptyDictionary, is modified in place. Existing user_id and version_number entries are
        // overwritten with the current values.
        if (customParams != defaultParams)
        {
            customParams["user_id"] = Persistence.GetLastKnownUserId() ?? "";
            customParams["version_number"] = ApplicationSession.Version;
        }
        // Dispatch is deferred to the main thread. The lambda captures customParams by reference,
        // so it sees the dictionary as it is when the scheduled work runs.
        MainThread.Schedule(() =>
        {
            void unityEvent()
            {
                // The Unity custom event is sent only when the listeners value contains the Unity
                // flag.
                if (listeners.Contains(Analytics.Unity))
                    UnityEngine.Analytics.AnalyticsEvent.Custom(eventName, customParams);
            }

            bool isFakeReadOnlyDevice = ApplicationSession.IsApplicationGenuine == false;
            bool isLogException = (eventName == "LogException");

            // Events are dropped when the application is flagged as not genuine, unless the caller
            // passed forceSend.
            if (isFakeReadOnlyDevice == false || forceSend)
            {
                unityEvent();
                if (!isLogException) // no point in debugging exceptions that are already obfuscated
                    Debug.Log($"Sending event {eventName}");
            }
        });
    }

    public void StadiumBuilt(WorkstationId id, MapId prestigeId, int currentHardCurrency) => SendSafeEvent(() =>
    {
        // The enum values are cast to int for the name, for example stadium 3 in prestige 1 gives
        // "Stadium3Prestige1Built".
        string eventName = $"Stadium{(int)id}Prestige{(int)prestigeId}Built";
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        { {"stadium_id",(int)id },
          { "prestige_id",(int)prestigeId },
          { "hc_current",currentHardCurrency }
        };
        SendEvent("StadiumBuilt", customData);
        SendEvent(eventName, defaultParams);
    });

    public void PrestigeBuilt(MapId id, int currentHardCurrency) => SendSafeEvent(() =>
    {
        string eventName = $"Prestige{(int)id}Built";
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        { { "prestige_id",(int)id },
          {"total_in_app_time",GameSession.Current.Analytics.TotalTimePlayed},
          { "hc_current",currentHardCurrency },
        };
        SendEvent("PrestigeBuilt", customData);
        SendEvent(eventName, defaultParams);
        // Besides the two SendEvent calls, the per-prestige name is also logged directly to the
        // Facebook manager. This does not depend on the Facebook listener flag.
        ApplicationSession.FacebookManager.LogAppEvent(eventName);
    });

    public void ImprovedStadium(int count) => SendSafeEvent(() =>
    {
        SendEvent($"ImprovedStadium{count}", defaultParams);
    });

    public void QueueUpgraded(int count) => SendSafeEvent(() =>
    {
        SendEvent($"QueueUpgraded{count}", defaultParams);
    });

    public void SeatsUpgraded(int count) => SendSafeEvent(() =>
    {
        SendEvent($"SeatsUpgraded{count}", defaultParams);
    });

    public void ProductionMultiply(int adsToComplete) => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            {"ads_to_complete",adsToComplete },
        };
        SendEvent("ProductionMultiply", customData);
    });
    public void QuestCompleted(string questId) => SendSafeEvent(() =>
    {
        // Counts attractions with IncomeLevel above zero across every entry of AllGameData. For
        // example, maps holding 3 and 1 such attractions give 4.
        int buildings = GameSession.Current.AllGameData.Sum(x => x.Value.Attractions.Count(y => y.IncomeLevel > 0));
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            {"quest_id", questId },
            {"stadiums_built", buildings },
            {"hc_current", GameSession.Current.Player.WalletsManager.HardCurrencyWallet.Current }
        };
        SendEvent("QuestCompleted", customData);
    });
    public void ScheduleEventAccepted(string eventId, int totalEvents, int currentEventIndex, int currentHardCurrency) => SendSafeEvent(() =>
    {
        int buildings = GameSession.Current.AllGameData.Sum(x => x.Value.Attractions.Count(y => y.IncomeLevel > 0));
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            {"event_id", eventId },
            {"total_schedule_events", totalEvents },
            {"current_schedule_event", currentEventIndex },
            {"hc_current", currentHardCurrency },
            {"highest_city_id", GameContext.Current.MapManager.ManagementCenter.HighestAvailableMap}
        };
        SendEvent("ScheduleEventAccepted", customData);
    });

    public void ScheduleBonusCollected(int totalEventCount, int currentHardCurrency, CurrencyInfo reward) => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            {"prize_amount", reward.IntValue },
            {"hc_current", currentHardCurrency },
            {"total_schedule_events", totalEventCount },
        };
        SendEvent("ScheduleBonusCollected", customData);
    });

    public void DailyRewardCollected(int prizeAmount, int currentHardCurrency, int streak) => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = new Dictionary<string, object>(MAX_DICT_SIZE)
        {
            {"prize_amount",prizeAmount },
            {"hc_current", currentHardCurrency },
            {"daily_rewards_streak", streak },
        };
        SendEvent("DailyRewardCollected", customData);
    });

    public void FirstIdleRewardCollected() => SendSafeEvent(() =>
    {
        // Uses the shared emptyDictionary, which SendEvent fills with the user and version fields.
        var customData = emptyDictionary;
        SendEvent("first_idle_reward", customData);
    });

    public void NotificationsEnabledIOS() => SendSafeEvent(() =>
    {
        Dictionary<string, object> customData = emptyDictionary;
        SendEvent("notifications_enabled", customData);
    });

    //TUTORIAL


    private void SendDefaultTutorialEvent(string name) => SendSafeEvent(() =>
    {
        SendEvent(name, emptyDictionary);
    });
    public void TutorialWelcome()
    {
        SendDefaultTutorialEvent("tuto_welcome");
    }
    public void TutorialStart()
    {
        SendDefaultTutorialEvent("tuto_start");
    }
    public void TutorialFirstMatch()
    {
        SendDefaultTutorialEvent("tuto_first_match");
    }
    public void TutorialStadiumUpgrade()
    {
        SendDefaultTutorialEvent("tuto_stadium_upgrade");
    }
    public void TutorialEntranceUpgrade()
    {
        SendDefaultTutorialEvent("tuto_entrance_upgrade");
    }
    public void TutorialStandReward()
    {
        SendDefaultTutorialEvent("tuto_stand_reward");
    }
    public void TutorialEndCore()
    {
        SendDefaultTutorialEvent("tuto_end_core");
    }
    public void TutorialSecondStadiumBuilt()
    {
        SendDefaultTutorialEvent("tuto_sec_stadium_build");
    }
    public void TutorialSecondCityBuilt()
    {
        SendDefaultTutorialEvent("second_city_build");
    }
    public void TutorialSecondCityVisited()
    {
        SendDefaultTutorialEvent("second_city_visited");
    }
    public void TutorialCompleted() => SendSafeEvent(() =>
    {
    });

    public void IntroduceQuests() => SendDefaultTutorialEvent("introduce_quests");

    public void IntroduceSchedule() => SendDefaultTutorialEvent("introduce_schedule");

    public void TutorialCalendarEventTriggered() => SendDefaultTutorialEvent("first_sports_event_start");

    public void FirstSportsEventEnd() => SendDefaultTutorialEvent("first_sports_event_end");

    public void ShopEpicBegin() => SendDefaultTutorialEvent("shop_epic_begin");

    public void ShopEpicEnd() => SendDefaultTutorialEvent("shop_epic_end");

    public void IntroduceAdCampaign() => SendDefaultTutorialEvent("introduce_ad_campaign");
    public void ThirdStadiumBuilt() => SendDefaultTutorialEvent("tuto_third_stadium_build");

    public void EntranceBottleneck() => SendDefaultTutorialEvent("entrance_bottleneck");

    public void EndFeatures() => SendDefaultTutorialEvent("tuto_end_features");

}
