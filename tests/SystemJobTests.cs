/*
 * Exercises platform-facing behaviour through the headless host. Notifications are scheduled on
 * pause and cancelled on resume. Back works through a stack of closeables, analytics depend on
 * whether the install is genuine, and repeated crash reports are dropped. Remote config is
 * refetched on resume, and the debug panel is shown only to listed developers. Tests that write
 * remote-config.json in the persistent data folder restore it in finally, because those values
 * persist across starts in this process.
 */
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
        [Fact]
        public void PauseSchedulesTheNotificationsInTheAllowedHoursAndResumeCancelsThem()
        {
            var host = OfferJobTests.StartWithTutorialDone();
            // Notification permission is requested before pausing, as in the next test, so pause
            // has permission to schedule.
            GameSession.Current.NotificationPermissionManager.Model.AskForPermission();

            host.Execute("pause");
            // Manager is the UTNotifications manager; each scheduled entry carries its
            // notification and a fire time in UTC.
            var scheduled = Manager.Instance.Scheduled;
            Assert.Contains(scheduled, n => n.Notification.id == (int)LocalNotificationType.DailyReturn);
            // The delay reaches the platform in whole seconds, so 08:00 may fire up to a second early.
            Assert.All(scheduled, n => Assert.InRange(n.FireTimeUtc.ToLocalTime().TimeOfDay, new TimeSpan(7, 59, 59), new TimeSpan(22, 0, 0)));

            host.Execute("resume");
            // Resume cancels every pending notification.
            Assert.Empty(Manager.Instance.Scheduled);
        }

        [Fact]
        public void NotificationsTurnedOffInTheSettingsScheduleNothingOnPause()
        {
            var host = OfferJobTests.StartWithTutorialDone();
            GameSession.Current.NotificationPermissionManager.Model.AskForPermission();
            try
            {
                Assert.Null(host.Execute("click SettingsButtonUIView"));
                // One click turns notifications off; back then closes the settings screen before
                // the pause.
                Assert.Null(host.Execute("click notificationToggle"));
                host.Execute("back");

                host.Execute("pause");
                Assert.False(ApplicationSession.Settings.IsNotificationActive);
                Assert.Empty(Manager.Instance.Scheduled);
                host.Execute("resume");
            }
            finally
            {
                // The settings are read once per process, so the next start would find them off.
                ApplicationSession.Settings.ToggleNotification(true);
            }
        }

        [Fact]
        public void BackClosesTheTopPopupAndWithNothingOpenAsksToCloseTheGame()
        {
            var host = GameBoot.Start();
            var closeables = GameSession.Current.UIManager.Closeables;
            // Back is ignored until HandleBackButton turns true during start-up, so the test waits
            // up to 2 for it.
            Assert.True(host.RunUntil(() => closeables.HandleBackButton, 2));
            Assert.Null(host.Execute("click SettingsButtonUIView"));
            Assert.NotNull(GameHost.Find("SettingsUIView(Clone)"));

            // The first back closes the top popup, the settings screen, leaving nothing open.
            host.Execute("back");
            Assert.Null(GameHost.Find("SettingsUIView(Clone)"));
            Assert.False(closeables.AnyCloseableOpen);

            // With nothing open, back opens the close-game popup, which becomes the current
            // closeable itself.
            host.Execute("back");
            Assert.IsType<CloseGamePopupUIView>(closeables.CurrentOpen);
            Assert.NotNull(GameHost.Find("CloseGamePopupUIView(Clone)"));

            // A third back closes that popup, so the game keeps running.
            host.Execute("back");
            Assert.Null(GameHost.Find("CloseGamePopupUIView(Clone)"));
        }

        [Fact]
        public void BackDoesNothingWhileTheFullscreenBlockerIsShown()
        {
            var host = GameBoot.Start();
            var closeables = GameSession.Current.UIManager.Closeables;
            // Right after start the fullscreen raycast blocker is shown, and back must not open
            // anything while it is.
            Assert.True(GameSession.Current.UIManager.FullscreenRaycastBlocker.gameObject.activeSelf);

            host.Execute("back");

            Assert.False(closeables.AnyCloseableOpen);
            Assert.Null(GameHost.Find("CloseGamePopupUIView(Clone)"));
        }

        [Fact]
        public void AFailedPurchaseReachesAnalyticsWhileTheInstallIsGenuine()
        {
            var host = GameBoot.Start();
            // Drops events sent during start-up so only the purchase's events are counted.
            AnalyticsEvent.Sent.Clear();

            Assert.Null(host.Execute("click OpenShopButton"));
            Assert.Null(host.Execute("click productsContainer/hardCurrencyIAPPrefab(Clone)"));
            // The host's store declines the payment, and the result is sent once as
            // StoreTransactionResult with purchase_result "PaymentDeclined".
            host.Wait(1);

            var sent = Assert.Single(AnalyticsEvent.Sent, e => e.Key == "StoreTransactionResult");
            Assert.Equal("PaymentDeclined", sent.Value["purchase_result"]);
        }

        [Fact]
        public void EventsOfANonGenuineInstallAreDropped()
        {
            var folder = GameBoot.NewDataFolder();
            Directory.CreateDirectory(folder);
            // Prefs with the genuine key set to 0 mark the install as not genuine.
            File.WriteAllText(Path.Combine(folder, "playerprefs.json"), "{\"" + AppValidator.PLAYER_PREFS_GENUINE_KEY + "\": 0}");
            var host = GameBoot.Start(folder);
            AnalyticsEvent.Sent.Clear();

            Assert.Null(host.Execute("click OpenShopButton"));
            Assert.Null(host.Execute("click productsContainer/hardCurrencyIAPPrefab(Clone)"));
            host.Wait(1);

            Assert.False(ApplicationSession.IsApplicationGenuine);
            // With that flag off no analytics event is sent at all, including the declined
            // purchase.
            Assert.Empty(AnalyticsEvent.Sent);
        }

        [Fact]
        public void ALoggedExceptionReachesTheCrashHandlerOnceForTheSameTrace()
        {
            var host = GameBoot.Start();
            int reports = 0;
            // Counts only log messages that start with "LogException Type: "; the test expects one
            // per distinct trace.
            void Count(string condition, string stackTrace, LogType type) => reports += condition.StartsWith("LogException Type: ") ? 1 : 0;
            Application.logMessageReceived += Count;
            try
            {
                Exception exception;
                try
                {
                    // Thrown and caught so the exception carries a stack trace; the Guid makes the
                    // message unique, so a report from an earlier test cannot suppress it.
                    throw new InvalidOperationException("crash " + Guid.NewGuid());
                }
                catch (Exception e)
                {
                    exception = e;
                }

                Debug.LogException(exception);
                // The report arrives before LogException returns.
                Assert.Equal(1, reports);
                // The same exception logged again has the same trace, so after a short wait the
                // count is still 1.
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
            var host = GameBoot.Start();
            var attraction = GameContext.Current.MapManager.ActiveMap.Attractions.First(x => x.Id == WorkstationId.Workstation2);
            // 150 is the shipped build cost.
            Assert.Equal(new Number(150), attraction.BuildCost);
            string shipped = File.ReadAllText(Path.Combine(Resources.RootPath, "Balance/game-balance.json"));
            string remoteConfig = Path.Combine(Application.persistentDataPath, "remote-config.json");
            try
            {
                var balance = JObject.Parse(shipped);
                // Changes the build cost at index 1 of the first map's base values, the entry that
                // gives Workstation2 its cost of 150.
                balance["Maps"][0]["baseValues"][1]["buildCost"] = 300;
                File.WriteAllText(remoteConfig, new JObject { ["GameBalanceData"] = balance }.ToString());
                // Pause then resume makes the host fetch remote config and apply the new balance
                // to the attraction object already held.
                host.Execute("pause");
                host.Execute("resume");

                Assert.Equal(new Number(300), attraction.BuildCost);
            }
            finally
            {
                // Remote values outlive a start, so the shipped balance is fetched back.
                File.WriteAllText(remoteConfig, new JObject { ["GameBalanceData"] = JObject.Parse(shipped) }.ToString());
                // Fetch applies the restored file at once instead of waiting for the next resume.
                RemoteSettings.Fetch();
            }
        }

        [Fact]
        public void TheSettingsDebuggerButtonShowsTheDebugPanelOnlyToASignedInDeveloper()
        {
            var host = GameBoot.Start();
            // The settings screen shows the signed-in platform user id.
            var userId = ApplicationSession.User.AuthHandler.PlatformAuth.UserId;
            Assert.Null(host.Execute("click SettingsButtonUIView"));
            Assert.Equal(userId, GameHost.Find("SettingsUIView(Clone)/userIdText").GetComponent<TMPro.TMP_Text>().text);
            // The debugger button is absent while the user is not a developer.
            Assert.Null(GameHost.Find("SettingsUIView(Clone)/debuggerButton"));

            string remoteConfig = Path.Combine(Application.persistentDataPath, "remote-config.json");
            try
            {
                // Listing this user id under DeveloperIds makes the user a developer, and Fetch
                // applies it at once, so the button can be clicked.
                File.WriteAllText(remoteConfig, new JObject { ["DeveloperIds"] = new JArray(userId) }.ToString());
                RemoteSettings.Fetch();
                Assert.Null(host.Execute("click debuggerButton"));
                host.Wait(1);

                Assert.True(SRDebug.Instance.IsDebugPanelVisible);
            }
            finally
            {
                // An empty list removes developer status for later tests.
                File.WriteAllText(remoteConfig, new JObject { ["DeveloperIds"] = new JArray() }.ToString());
                RemoteSettings.Fetch();
            }
        }
    }
}
