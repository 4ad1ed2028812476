/*
 * Drives the game through a headless host with text commands such as "click", "pause" and "back",
 * then checks the settings screen, the rate-us popups, the cap on review requests and the fallback
 * for an unknown saved language. Checks read scene objects, static session state, and text written
 * to standard error. Each test redirects standard error into a buffer, so URL openings and store
 * messages can be matched by substring. Each test also clears the static settings cache, so
 * settings are read from the data folder again. Restart clears the same cache before starting on
 * an existing folder, which mimics a new process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Lormero.Host;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lormero.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the constructor and Dispose bracket every
    /// test: standard error is redirected and the cache cleared on the way in, and both are undone
    /// on the way out.
    /// </summary>
    public class SettingsJobTests : IDisposable
    {
        /// <summary>
        /// Collects everything written to Console.Error during one test; ToString returns all text
        /// so far, so a line written earlier in the test still matches a later Contains.
        /// </summary>
        private readonly StringWriter log = new StringWriter();
        /// <summary>
        /// Captured before the constructor calls SetError, so Dispose can put back the writer that
        /// was active before this test.
        /// </summary>
        private readonly TextWriter error = Console.Error;

        public SettingsJobTests()
        {
            Console.SetError(log);
            // Clearing after the redirect means a test never sees settings cached by an earlier
            // test in the same process.
            ForgetSettings();
        }

        public void Dispose()
        {
            Console.SetError(this.error);
            // Clearing again keeps settings changed here, such as sound off or Japanese, from
            // reaching the next test through the static cache.
            ForgetSettings();
        }

        /// <summary>
        /// A new process reads the settings again; in this one the game keeps them in a static cache.
        /// </summary>
        private static void ForgetSettings() =>
            typeof(Persistence).GetField("SettingsCache", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);

        /// <summary>
        /// Only the cache is cleared and the folder's files stay, so the new host loads what the
        /// previous one saved.
        /// </summary>
        private static GameHost Restart(string folder)
        {
            ForgetSettings();
            return GameBoot.Start(folder);
        }

        /// <summary>
        /// Returns the text shown by the TextMeshPro component on the object found at that path.
        /// </summary>
        private static string Text(string path) => GameHost.Find(path).GetComponent<TMPro.TMP_Text>().text;

        [Fact]
        public void TheSettingsScreenTogglesSoundMusicAndNotificationsKeptAfterARestartAndChangesTheLanguage()
        {
            var folder = GameBoot.NewDataFolder();
            var host = GameBoot.Start(folder);
            // The tests treat a null result from Execute as a command that ran, so this checks
            // that the click found the settings button.
            Assert.Null(host.Execute("click SettingsButtonUIView"));
            Assert.Equal("English", Text("SettingsUIView(Clone)/activeLanguageText"));
            // Each toggle starts on with its checkmark shown; one click turns it off, and the
            // half-second wait lets the view update before the checkmark must be gone.
            foreach (var toggle in new[] { "soundToggle", "musicToggle", "notificationToggle" })
            {
                Assert.NotNull(GameHost.Find(toggle + "/checkmark"));
                Assert.Null(host.Execute("click " + toggle));
                host.Wait(0.5f);
                Assert.Null(GameHost.Find(toggle + "/checkmark"));
            }
            // All three flags off in the static settings shows that the clicks reached the model,
            // not just the view.
            Assert.False(ApplicationSession.Settings.IsSoundActive || ApplicationSession.Settings.IsMusicActive || ApplicationSession.Settings.IsNotificationActive);

            // The host reports each opened link as an "[OpenURL] " line on standard error, which
            // the log buffer captures for the checks below.
            foreach (var link in new[] { "privacyPolicy", "termsAndConditions", "sendFeedback" })
            {
                Assert.Null(host.Execute("click " + link));
                host.Wait(0.5f);
            }
            Assert.Contains("[OpenURL] " + GameSettingsModel.PRIVACY_POLICY_URL, log.ToString());
            Assert.Contains("[OpenURL] " + GameSettingsModel.TERMS_AND_CONDITIONS, log.ToString());
            Assert.Contains("[OpenURL] mailto:support@studio.example?subject=%5BSportsCity%5D%20Feedback", log.ToString());

            // Kept so the wait below can tell when a new session replaces it, since picking a
            // language rebuilds the game session.
            var session = GameSession.Current;
            Assert.Null(host.Execute("click languageSelectionButton"));
            host.Wait(0.5f);
            // Entry 1 of the language list is Japanese, the entry the next click picks.
            Assert.Equal("Japanese", Text("entryPrefab(Clone)/languageText#1"));
            Assert.Null(host.Execute("click entryPrefab(Clone)#1"));
            // Waits, with a limit of 10, until a different session exists and its context reports
            // it is initialised.
            Assert.True(host.RunUntil(() => GameSession.Current != null && GameSession.Current != session && GameContext.Current?.Initialized == true, 10));
            Assert.Equal("ja", I2.Loc.LocalizationManager.CurrentLanguageCode);

            // Pause writes the save; restarting on the same folder then shows that the three
            // toggles and the language were kept.
            host.Execute("pause");
            host = Restart(folder);
            Assert.False(ApplicationSession.Settings.IsSoundActive || ApplicationSession.Settings.IsMusicActive || ApplicationSession.Settings.IsNotificationActive);
            Assert.Null(host.Execute("click SettingsButtonUIView"));
            Assert.Null(GameHost.Find("soundToggle/checkmark"));
            Assert.Equal("Japanese", Text("SettingsUIView(Clone)/activeLanguageText"));
        }

        [Fact]
        public void RateUsShowsTheRateBoxWhoseNoOpensTheFeedbackPopupAndWhoseYesRunsTheReviewFlow()
        {
            var host = GameBoot.Start();
            Assert.Null(host.Execute("click SettingsButtonUIView"));
            Assert.Null(host.Execute("click rateUs"));
            host.Wait(0.5f);
            // The title holds the localization term key, and the check compares against that key.
            Assert.Equal("Generic/generic_rate_enjoying", Text("AskForReviewPopupUI(Clone)/titleText"));
            // Answering no closes the review box and opens the feedback popup, whose positive
            // button opens the same feedback mail link as the settings screen.
            Assert.Null(host.Execute("click AskForReviewPopupUI(Clone)/negativeButton"));
            Assert.Null(GameHost.Find("AskForReviewPopupUI(Clone)"));
            Assert.Null(host.Execute("click AskForFeedbackPopupUI(Clone)/positiveButton"));
            host.Wait(0.5f);
            Assert.Contains("[OpenURL] mailto:support@studio.example?subject=%5BSportsCity%5D%20Feedback", log.ToString());
            Assert.Null(GameHost.Find("AskForFeedbackPopupUI(Clone)"));

            // The second round answers yes; with no store app found, the host logs
            // "PlayStoreNotFound" and the store's web page is opened as a URL.
            Assert.Null(host.Execute("click rateUs"));
            host.Wait(0.5f);
            Assert.Null(host.Execute("click AskForReviewPopupUI(Clone)/positiveButton"));
            host.Wait(0.5f);
            Assert.Contains("PlayStoreNotFound", log.ToString());
            Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=", log.ToString());
            // Each showing of the rate box counts as a review request, so the two rounds give 2.
            Assert.Equal(2, GameSession.Current.Analytics.TimesRequestedReview);
        }

        [Fact]
        public void BuildingTheFirstStadiumAsksForAReviewOnceAndNoMoreAsksComePastTheLimit()
        {
            // Remote config caps review requests at 1 for this test only; finally restores the
            // shipped value.
            var host = OfferJobTests.StartWithTutorialDone(remoteConfig: new JObject { ["MaximumAskForReviewTimes"] = 1 });
            try
            {
                var sources = new List<AskForReviewSource>();
                // Records the source of every review request, so the check below can show exactly
                // one was raised.
                GameSession.Current.ReviewManager.OnAskForReview += sources.Add;
                // Enough soft currency for both builds.
                MapJobTests.Wallet.Earn(new Number(5000), CurrencyEarnSource.RewardedVideo);
                // Building Workstation2 is the first stadium and asks for a review; Workstation3
                // finds the cap of 1 already reached, so no popup shows.
                foreach (var id in new[] { WorkstationId.Workstation2, WorkstationId.Workstation3 })
                {
                    Assert.Null(host.Execute("tap managementCenter"));
                    Assert.Null(host.Execute($"click unlockablesContainer/{id}/buildButton"));
                    host.Wait(1);
                    Assert.Equal(id == WorkstationId.Workstation2, GameHost.Find("AskForReviewPopupUI(Clone)") != null);
                    // These clicks are not asserted, because on the second round neither popup
                    // exists.
                    host.Execute("click AskForReviewPopupUI(Clone)/negativeButton");
                    host.Execute("click AskForFeedbackPopupUI(Clone)/negativeButton");
                }
                Assert.Equal(new[] { AskForReviewSource.BuildFirstStadium }, sources);
                Assert.Equal(1, GameSession.Current.Analytics.TimesRequestedReview);
            }
            finally
            {
                // Writes the shipped MaximumAskForReviewTimes value back into remote-config.json
                // so later tests are not capped at 1; resume then lets the host fetch it.
                File.WriteAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "remote-config.json"),
                    new JObject { ["MaximumAskForReviewTimes"] = JToken.Parse(File.ReadAllText(Path.Combine(UnityEngine.Resources.RootPath, "RemoteConfig/MaximumAskForReviewTimes.json"))) }.ToString());
                host.Execute("resume");
            }
        }

        [Fact]
        public void ASavedLanguageTheGameDoesNotKnowFallsBackToTheDeviceLanguage()
        {
            var folder = GameBoot.NewDataFolder();
            Directory.CreateDirectory(folder);
            // A prefs file whose Settings entry is a JSON string holding ActiveLanguage "xx", a
            // code the game has no language for.
            File.WriteAllText(Path.Combine(folder, "playerprefs.json"), "{\"Settings\": \"{\\\"ActiveLanguage\\\": \\\"xx\\\"}\"}");
            Restart(folder);
            // The host's device language gives "en" as the fallback.
            Assert.Equal("en", ApplicationSession.Settings.ActiveLanguage);
        }
    }
}
