using System;
using System.IO;
using System.Linq;
using Lormero.Host;
using Lormero.RemoteConfig;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UTNotifications;
using Xunit;

namespace Lormero.Tests
{
    public class SystemJobTests
    {
        private static string Shipped(string path) => File.ReadAllText(Path.Combine(Resources.RootPath, path));

        private static void WriteRemoteConfig(string folder, JObject values)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "remote-config.json"), values.ToString());
        }

        /// <summary>Remote values outlive a start, so a test that changed them fetches the shipped ones back.</summary>
        private static void FetchShipped()
        {
            WriteRemoteConfig(Application.persistentDataPath, new JObject
            {
                ["TutorialSettings"] = JObject.Parse(Shipped("RemoteConfig/TutorialSettings.json")),
                ["GameBalanceData"] = JObject.Parse(Shipped("Balance/game-balance.json")),
            });
            RemoteSettings.Fetch();
        }

        /// <summary>Starts with the tutorial skipped through remote config, as the tutorial settings allow.</summary>
        private static GameHost StartPastTutorial()
        {
            var folder = GameBoot.NewDataFolder();
            var tutorial = JObject.Parse(Shipped("RemoteConfig/TutorialSettings.json"));
            foreach (var step in tutorial["StepSettings"])
            {
                step["Skip"] = true;
            }
            WriteRemoteConfig(folder, new JObject { ["TutorialSettings"] = tutorial });
            var host = GameBoot.Start(folder);
            Assert.True(host.RunUntil(() => GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.FinalExplanation), 10));
            return host;
        }

        [Fact]
        public void PauseSchedulesTheNotificationsInTheAllowedHoursAndResumeCancelsThem()
        {
            try
            {
                var host = StartPastTutorial();

                host.Execute("pause");
                var scheduled = Manager.Instance.Scheduled;
                Assert.Contains(scheduled, n => n.Notification.id == (int)LocalNotificationType.DailyReturn);
                Assert.All(scheduled, n => Assert.InRange(n.FireTimeUtc.ToLocalTime().Hour, 8, 21));
                // Permissions are always held here, so the permission prompt's condition is never met.
                Assert.Null(GameHost.Find("AskForNotificationPermissionPopupUIView(Clone)"));

                host.Execute("resume");
                Assert.Empty(Manager.Instance.Scheduled);
            }
            finally
            {
                FetchShipped();
            }
        }

        [Fact]
        public void NotificationsTurnedOffInTheSettingsScheduleNothingOnPause()
        {
            try
            {
                var host = StartPastTutorial();
                Assert.Null(host.Execute("click SettingsButtonUIView"));
                Assert.Null(host.Execute("click notificationToggle"));
                host.Execute("back");

                host.Execute("pause");
                Assert.False(ApplicationSession.Settings.IsNotificationActive);
                Assert.Empty(Manager.Instance.Scheduled);
            }
            finally
            {
                // The settings are read once per process, so the next start would find them off.
                ApplicationSession.Settings.ToggleNotification(true);
                FetchShipped();
            }
        }

        [Fact]
        public void BackClosesTheTopPopupAndWithNothingOpenAsksToCloseTheGame()
        {
            var host = GameBoot.Start();
            var closeables = GameSession.Current.UIManager.Closeables;
            Assert.True(host.RunUntil(() => closeables.HandleBackButton, 2));
            Assert.Null(host.Execute("click SettingsButtonUIView"));
            Assert.NotNull(GameHost.Find("SettingsUIView(Clone)"));

            host.Execute("back");
            Assert.Null(GameHost.Find("SettingsUIView(Clone)"));
            Assert.False(closeables.AnyCloseableOpen);

            host.Execute("back");
            Assert.IsType<CloseGamePopupUIView>(closeables.CurrentOpen);
            Assert.NotNull(GameHost.Find("CloseGamePopupUIView(Clone)"));

            host.Execute("back");
            Assert.Null(GameHost.Find("CloseGamePopupUIView(Clone)"));
        }

        [Fact]
        public void BackDoesNothingWhileTheFullscreenBlockerIsShown()
        {
            var host = GameBoot.Start();
            var closeables = GameSession.Current.UIManager.Closeables;
            Assert.True(GameSession.Current.UIManager.FullscreenRaycastBlocker.gameObject.activeSelf);

            host.Execute("back");

            Assert.False(closeables.AnyCloseableOpen);
            Assert.Null(GameHost.Find("CloseGamePopupUIView(Clone)"));
        }

        [Fact]
        public void AFailedPurchaseReachesAnalyticsWhileTheInstallIsGenuine()
        {
            var host = GameBoot.Start();
            AnalyticsEvent.Sent.Clear();

            Assert.Null(host.Execute("click OpenShopButton"));
            Assert.Null(host.Execute("click productsContainer/hardCurrencyIAPPrefab(Clone)"));
            host.Wait(1);

            var sent = Assert.Single(AnalyticsEvent.Sent, e => e.Key == "StoreTransactionResult");
            Assert.Equal("PaymentDeclined", sent.Value["purchase_result"]);
        }

        [Fact]
        public void EventsOfANonGenuineInstallAreDropped()
        {
            var folder = GameBoot.NewDataFolder();
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "playerprefs.json"), "{\"" + AppValidator.PLAYER_PREFS_GENUINE_KEY + "\": 0}");
            var host = GameBoot.Start(folder);
            AnalyticsEvent.Sent.Clear();

            Assert.Null(host.Execute("click OpenShopButton"));
            Assert.Null(host.Execute("click productsContainer/hardCurrencyIAPPrefab(Clone)"));
            host.Wait(1);

            Assert.False(ApplicationSession.IsApplicationGenuine);
            Assert.Empty(AnalyticsEvent.Sent);
        }

        [Fact]
        public void ALoggedExceptionReachesTheCrashHandlerOnceForTheSameTrace()
        {
            var host = GameBoot.Start();
            int reports = 0;
            void Count(string condition, string stackTrace, LogType type) => reports += condition.StartsWith("LogException Type: ") ? 1 : 0;
            Application.logMessageReceived += Count;
            try
            {
                Exception exception;
                try
                {
                    throw new InvalidOperationException("crash " + Guid.NewGuid());
                }
                catch (Exception e)
                {
                    exception = e;
                }

                Debug.LogException(exception);
                Assert.Equal(1, reports);
                Debug.LogException(exception);
                host.Wait(0.1f);
                Assert.Equal(1, reports);
            }
            finally
            {
                Application.logMessageReceived -= Count;
            }
        }

        [Fact]
        public void ANewRemoteBalanceFetchedOnResumeChangesTheAttractionCosts()
        {
            try
            {
                var host = GameBoot.Start();
                var attraction = GameContext.Current.MapManager.ActiveMap.Attractions.First(x => x.Id == WorkstationId.Workstation2);
                Assert.Equal(new Number(150), attraction.BuildCost);

                var balance = JObject.Parse(Shipped("Balance/game-balance.json"));
                balance["Maps"][0]["baseValues"][1]["buildCost"] = 300;
                WriteRemoteConfig(Application.persistentDataPath, new JObject { ["GameBalanceData"] = balance });
                host.Execute("pause");
                host.Execute("resume");

                Assert.Equal(new Number(300), attraction.BuildCost);
            }
            finally
            {
                FetchShipped();
            }
        }

        [Fact]
        public void TheSettingsDebuggerButtonShowsTheDebugPanel()
        {
            var host = GameBoot.Start();
            Assert.Null(host.Execute("click SettingsButtonUIView"));

            Assert.Null(host.Execute("click debuggerButton"));
            host.Wait(1);

            Assert.True(SRDebug.Instance.IsDebugPanelVisible);
        }
    }
}
