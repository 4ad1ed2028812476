/*
 * Tests that drive a booted game through text commands ("tap", "click", "back", "pause") and check
 * the main tutorial sequence, the notification permission popup and restarts from the same data
 * folder. The helpers read tutorial state from the save model and treat the first companion view
 * found as the current speech bubble. TalkUntil advances speeches while polling a condition, and
 * PlayThroughTheFinalExplanation chains those waits with the taps each step expects. These reads
 * rely on GameBoot.Start having set up the current session and save file first.
 */
using System;
using System.Linq;
using Lormero.Host;
using UTNotifications;
using Xunit;

namespace Lormero.Tests
{
    public class TutorialJobTests
    {
        /// <summary>
        /// Order matters: Bubble() returns the first of these names that GameHost.Find locates, so
        /// the big view wins when several are present.
        /// </summary>
        private static readonly string[] Bubbles = { "TutorialCompanionBigUIView", "TutorialCompanionSmallUIView", "TutorialCompanionSmallCustomUIView" };

        private static TutorialSequenceData Main => Persistence.GameSaveFile.Model.GameSessionData.Tutorial.Main;

        /// <summary>
        /// Null means no companion bubble is on screen, which the waits below use as "speech
        /// finished".
        /// </summary>
        private static string Bubble() => Bubbles.FirstOrDefault(x => GameHost.Find(x) != null);

        private static bool At(TutorialStepId id) => Main.ActiveStep.StepId == id;

        /// <summary>Taps through the companion's speeches, as a player reads them, until the condition holds.</summary>
        private static bool TalkUntil(GameHost host, Func<bool> condition, float seconds = 60)
        {
            // The condition is checked before each 1.5 second wait and once more on return; the
            // default 60 seconds allows at most 40 waits, and 10 seconds allows 7 (t = 0, 1.5, …
            // 9).
            for (float t = 0; t < seconds && !condition(); t += 1.5f)
            {
                host.Wait(1.5f);
                if (Bubble() != null)
                {
                    host.Execute("click " + Bubble());
                }
            }
            return condition();
        }

        /// <summary>Plays the main sequence from the welcome through the final explanation, as a player does.</summary>
        private static void PlayThroughTheFinalExplanation(GameHost host)
        {
            // The model is read once here; both IsStepComplete checks below use it.
            var tutorial = GameSession.Current.TutorialModel;
            // Reaching StadiumUpgrade with no bubble left implies the earlier steps ran, and
            // FirstGuests is then asserted complete.
            Assert.True(TalkUntil(host, () => At(TutorialStepId.StadiumUpgrade) && Bubble() == null));
            Assert.True(tutorial.IsStepComplete(TutorialStepId.FirstGuests));
            Assert.Null(host.Execute("tap Workstation1"));
            // Four income upgrades, each followed by back; the panel must still be open after
            // every one.
            for (int i = 0; i < 4; i++)
            {
                Assert.Null(host.Execute("click upgradeIncomeButton"));
                // Below level 5 the back button does not leave the panel.
                host.Execute("back");
                Assert.NotNull(GameHost.Find("MapAttractionUIView(Clone)"));
            }
            // Completion alone does not move the sequence on: the active step is still
            // StadiumUpgrade after the speeches end, and only then is the panel closed.
            Assert.True(TalkUntil(host, () => Main.ActiveStep.Completed && Bubble() == null));
            Assert.True(At(TutorialStepId.StadiumUpgrade));
            Assert.Null(host.Execute("click MapAttractionUIView(Clone)/closeButton"));

            Assert.True(TalkUntil(host, () => At(TutorialStepId.EntranceUpgrade) && Bubble() == null));
            Assert.Null(host.Execute("tap entrance"));
            Assert.Null(host.Execute("click upgradeRoundTimeButton"));
            Assert.True(TalkUntil(host, () => Main.ActiveStep.Completed && Bubble() == null));
            Assert.Null(host.Execute("click MapEntranceUIView(Clone)/closeButton"));

            Assert.True(TalkUntil(host, () => At(TutorialStepId.TimedGenerator) && Bubble() == null));
            Assert.Null(host.Execute("tap TimedGenerator"));
            Assert.True(TalkUntil(host, () => At(TutorialStepId.BuildSecondStadium) && Bubble() == null));
            // FinalExplanation counts as complete once BuildSecondStadium is the active step.
            Assert.True(tutorial.IsStepComplete(TutorialStepId.FinalExplanation));
        }

        [Fact]
        public void TheMainSequenceRunsStepByStepOnThePlayersActionsAndADoneTutorialIsNotShownAgain()
        {
            // A fresh data folder, kept so the second Start below reloads the same save.
            var folder = GameBoot.NewDataFolder();
            var host = GameBoot.Start(folder);
            Assert.True(At(TutorialStepId.Welcome));
            // The privacy consent text is visible at boot and must be gone after a 3 second wait.
            Assert.NotNull(GameHost.Find("PrivacyConsentUI(Clone)/consentDescription"));
            host.Wait(3);
            Assert.Null(GameHost.Find("PrivacyConsentUI(Clone)/consentDescription"));
            // The welcome body is compared with the key string itself.
            Assert.Equal("Main/tutorial_welcome_1", GameHost.Find("TutorialCompanionBigUIView/body").GetComponent<TMPro.TMP_Text>().text);

            PlayThroughTheFinalExplanation(host);
            // Back is sent before the check, so the permission popup is expected absent here.
            host.Execute("back");
            Assert.Null(GameHost.Find(PermissionPopup));
            Assert.True(TalkUntil(host, () => Bubble() == null));
            Assert.Null(host.Execute("tap managementCenter"));
            Assert.Null(host.Execute("click unlockablesContainer/Workstation2/buildButton"));
            Assert.Null(host.Execute("click AskForReviewPopupUI(Clone)/positiveButton"));

            Assert.True(TalkUntil(host, () => At(TutorialStepId.FirstPrestige) && Bubble() == null));
            Assert.NotNull(GameHost.Find("OpenCityManagementButton/padlock"));
            // 100000 soft currency is credited straight to the active wallet before the
            // Workstation3 build.
            GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet().Earn(new Number(100000), CurrencyEarnSource.RewardedVideo);
            Assert.Null(host.Execute("tap managementCenter"));
            Assert.Null(host.Execute("click unlockablesContainer/Workstation3/buildButton"));
            Assert.Null(host.Execute("click AskForReviewPopupUI(Clone)/positiveButton"));
            // The build removes the padlock on the city management button and shows its glow.
            Assert.Null(GameHost.Find("OpenCityManagementButton/padlock"));
            Assert.NotNull(GameHost.Find("OpenCityManagementButton/glow"));
            Assert.True(TalkUntil(host, () => Bubble() == null, 10));
            Assert.Null(host.Execute("click OpenCityManagementButton"));
            host.Wait(1);
            Assert.Null(host.Execute("click citiesContainer/Map1/Unlocked/currencyButton"));
            // The null-conditional covers the moment when no map context exists yet; the wait ends
            // once Map1 reports Initialized or after 10 seconds.
            Assert.True(host.RunUntil(() => GameContext.Current?.Id == MapId.Map1 && GameContext.Current.Initialized, 10));
            // The cities helper asked for the companion while the prestige step held it; its speech waited until now.
            Assert.Contains(GameHost.Find("TutorialCompanionSmallUIView").GetComponentsInChildren<TMPro.TMP_Text>(), x => x.text == "Main/tutorial_helper_cities_screen");
            Assert.True(TalkUntil(host, () => Main.Completed, 30));
            Assert.NotNull(GameHost.Find("AskForReviewPopupUI(Clone)"));
            // Three review requests: after the Workstation2 build, after Workstation3, and the
            // popup found at the end of the sequence.
            Assert.Equal(3, GameSession.Current.Analytics.TimesRequestedReview);

            // Pause, then a second Start on the same folder; the completed tutorial must load as
            // completed and show no bubble after 3 seconds.
            host.Execute("pause");
            GameBoot.Start(folder);
            Assert.True(GameSession.Current.TutorialModel.Completed);
            host.Wait(3);
            Assert.Null(Bubble());
        }

        private const string PermissionPopup = "AskForNotificationPermissionPopupUIView(Clone)";

        [Fact]
        public void TheEndOfTheTutorialAsksANewPlayerToAllowNotificationsAndAcceptingLetsAPauseScheduleThem()
        {
            // No folder is passed, unlike the tests that restart.
            var host = GameBoot.Start();
            PlayThroughTheFinalExplanation(host);
            Assert.NotNull(GameHost.Find(PermissionPopup));
            // Permissions are absent until the popup's accept button is clicked.
            Assert.False(GameSession.Current.LocalNotificationManager.HasPermissions);

            Assert.Null(host.Execute("click " + PermissionPopup + "/acceptButton"));
            Assert.Null(GameHost.Find(PermissionPopup));
            Assert.True(GameSession.Current.LocalNotificationManager.HasPermissions);
            // Pausing is what schedules notifications; the daily return one is matched by its enum
            // value cast to int.
            host.Execute("pause");
            Assert.Contains(Manager.Instance.Scheduled, n => n.Notification.id == (int)LocalNotificationType.DailyReturn);
            host.Execute("resume");
        }

        [Fact]
        public void WithNotificationsAlreadyAllowedTheEndOfTheTutorialDoesNotAsk()
        {
            var host = GameBoot.Start();
            // Permission is requested before the tutorial starts, and the popup must then not
            // appear at the end.
            GameSession.Current.NotificationPermissionManager.Model.AskForPermission();
            PlayThroughTheFinalExplanation(host);
            Assert.Null(GameHost.Find(PermissionPopup));
        }

        [Fact]
        public void AStepLeftUnfinishedStartsAgainAfterARestart()
        {
            var folder = GameBoot.NewDataFolder();
            var host = GameBoot.Start(folder);
            // The wait stops as soon as FirstGuests is active, leaving that step unfinished.
            Assert.True(TalkUntil(host, () => At(TutorialStepId.FirstGuests)));

            host.Execute("pause");
            GameBoot.Start(folder);
            // After restarting, FirstGuests is active again while Start stays recorded as
            // complete.
            Assert.True(At(TutorialStepId.FirstGuests));
            Assert.True(GameSession.Current.TutorialModel.IsStepComplete(TutorialStepId.Start));
        }
    }
}
