/*
 * Runs end-to-end tests against a booted game host: it sends UI commands such as "click", "tap",
 * "pause", "resume" and "back", then checks models, wallets and the save file. The quest tests
 * open the quest panel and compare its rows with the tracked quests. They build and upgrade to
 * finish quests, then claim each reward through its row's button. The achievement test records
 * "[Social] Achievement" log lines across restarts. The calendar tests start from a patched remote
 * calendar config so events come due quickly, press event rows directly, and restore the shipped
 * config in finally blocks. Wrapping a command in Assert.Null expects it to return null.
 */
using System.Linq;
using Lormero.Host;
using Xunit;
using Zaldetro.Api;

namespace Lormero.Tests
{
    public class QuestJobTests
    {
        /// <summary>
        /// Container under the quest view that holds one QuestUIElement per tracked quest, and the
        /// base of the row and progress lookups.
        /// </summary>
        private const string Quests = "QuestsUIView(Clone)/questTabContents/questsContainer";

        /// <summary>
        /// Getters are re-read on every access, so they follow GameContext and GameSession after a
        /// restart or city change.
        /// </summary>
        private static QuestManagerModel Model => GameContext.Current.QuestManager.Model;
        private static HardCurrencyWallet Hard => GameSession.Current.Player.WalletsManager.HardCurrencyWallet;

        private static QuestUIElement Row(int questId)
        {
            // Single throws when no row or more than one row carries the id, so a missing or
            // duplicated row fails the test here.
            return GameHost.Find(Quests).GetComponentsInChildren<QuestUIElement>().Single(x => x.Quest.Id == questId);
        }

        /// <summary>
        /// The claim button is addressed through the row's own full path, so the click reaches that
        /// quest's button and not another row's.
        /// </summary>
        private static string ClaimButton(int questId) => GameHost.PathOf(Row(questId).gameObject) + "/QuestUIElementStateInProgress/claimButton";

        [Fact]
        public void TheQuestsButtonListsTheMapsQuestsAndBuildingOrUpgradingCompletesThemForOneRewardEach()
        {
            var host = OfferJobTests.StartWithTutorialDone();
            Assert.Null(host.Execute("click OpenQuestsButton"));
            // Pairs each row's quest id with the text of its in-progress bar, ordered by id so the
            // comparison does not depend on row order.
            var progress = GameHost.Find(Quests).GetComponentsInChildren<QuestUIElement>()
                .Select(x => (x.Quest.Id, x.transform.Find("QuestUIElementStateInProgress/fillBarUI/progressText").GetComponent<TMPro.TMP_Text>().text)).OrderBy(x => x.Id);
            // Each row must read "current/goal" for its quest; a quest at 0 of 3 shows "0/3".
            Assert.Equal(Model.TrackedQuests.Select(x => (x.Id, $"{x.CurrentProgress}/{x.Goal}")).OrderBy(x => x.Id), progress);
            // The tracked ids, sorted, must equal the ids in the remote quest settings: every
            // configured quest is tracked, and nothing else.
            Assert.Equal(RemoteQuestSettings.Instance.Quests.Select(x => x.Id).OrderBy(x => x), Model.TrackedQuests.Select(x => x.Id).OrderBy(x => x));
            Assert.Null(host.Execute("click QuestsUIView(Clone)/closeButton"));

            // Credits soft currency up front so the build and the two round-time upgrades below
            // can be paid for.
            GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet().Earn(new Number(10000), CurrencyEarnSource.RewardedVideo);
            Assert.Null(host.Execute("tap MapView/managementCenter"));
            Assert.Null(host.Execute("click unlockablesContainer/Workstation2/buildButton"));
            host.Wait(1);
            Assert.Null(host.Execute("tap MapView/entrance"));
            Assert.Null(host.Execute("click upgradeRoundTimeButton/button"));
            Assert.Null(host.Execute("click upgradeRoundTimeButton/button"));
            Assert.Null(host.Execute("click MapEntranceUIView(Clone)/closeButton"));
            // After building Workstation2 and upgrading round time twice, only quests 1 and 3 must
            // have a reward waiting.
            var done = Model.TrackedQuests.Where(x => x.IsRewardAvailable).Select(x => x.Id).OrderBy(x => x).ToArray();
            Assert.Equal(new[] { 1, 3 }, done);

            Assert.Null(host.Execute("click OpenQuestsButton"));
            // Running total of claimed rewards. The hard wallet starts at zero, so after each
            // claim it must equal the sum so far, e.g. quest 1's reward, then quest 1's plus quest
            // 3's.
            int expected = 0;
            foreach (var id in done)
            {
                expected += RemoteQuestSettings.Instance.Quests.Single(x => x.Id == id).Reward.Value;
                Assert.Null(host.Execute("click " + ClaimButton(id)));
                Assert.Equal(expected, Hard.Current);
                // While the reward is being shown, another claim is ignored.
                if (id != done.Last())
                {
                    // Skipped on the last id because no other unclaimed quest is left to try. The
                    // result is not asserted; only the unchanged balance is.
                    host.Execute("click " + ClaimButton(done.Last()));
                    Assert.Equal(expected, Hard.Current);
                }
                // Closes the earned-item feedback and waits up to five seconds for its animation
                // to stop before the next claim.
                host.Wait(1);
                Assert.Null(host.Execute("click feedbackContainer/EarnedItemView(Clone)/closeButton"));
                Assert.True(host.RunUntil(() => !GameSession.Current.UIManager.ItemEarnedFeedback.IsAnimating, 5));
            }
            // A claimed quest's row hides its in-progress state, which holds the claim button.
            Assert.All(done, id => Assert.False(Row(id).transform.Find("QuestUIElementStateInProgress").gameObject.activeSelf));
            // Granting an already claimed quest again through the model must leave the balance
            // unchanged.
            Model.GrantReward(done[0]);
            Assert.Equal(expected, Hard.Current);
            // Claimed ids are written to the save's quest data, in the same set as the claims.
            Assert.Equal(done, Persistence.GameSaveFile.Model.GameSessionData.QuestData.CompletedQuestIds.OrderBy(x => x));

            int shown = ZaldetroAdvert.Shown.Count;
            Assert.Null(host.Execute("click QuestsUIView(Clone)/closeButton"));
            // Closing the panel after claims shows exactly one more advert, and it is an
            // interstitial.
            Assert.Equal(shown + 1, ZaldetroAdvert.Shown.Count);
            Assert.Equal("interstitial", ZaldetroAdvert.Shown.Last());
            // Waits until the interstitial reports ready again, allowing one second more than the
            // advert's length.
            Assert.True(host.RunUntil(() => ZaldetroAdvert.InterstitialIsReady(), ZaldetroAdvert.AdSeconds + 1));
        }

        [Fact]
        public void AnUnfinishedQuestPaysNothingAndClosingShowsNoInterstitial()
        {
            var host = OfferJobTests.StartWithTutorialDone();
            Assert.Null(host.Execute("click OpenQuestsButton"));
            // Quest 1 is unfinished here, so the command's result is not checked; only the effects
            // below matter.
            host.Execute("click " + ClaimButton(1));
            // No reward is paid, so the hard wallet stays at its starting zero and no quest is
            // recorded as completed.
            Assert.Equal(0, Hard.Current);
            Assert.Empty(Persistence.GameSaveFile.Model.GameSessionData.QuestData.CompletedQuestIds);

            int shown = ZaldetroAdvert.Shown.Count;
            Assert.Null(host.Execute("click QuestsUIView(Clone)/closeButton"));
            // Without a claim, closing the panel shows no advert at all.
            Assert.Equal(shown, ZaldetroAdvert.Shown.Count);
        }

        [Fact]
        public void BuildingAndUpgradingStadiumsAndCitiesReportsEachReachedAchievementOnce()
        {
            var host = OfferJobTests.StartWithTutorialDone();
            var folder = UnityEngine.Application.persistentDataPath;
            var reports = new System.Collections.Generic.List<string>();
            // Collects only achievement report lines from the engine log; everything else logged
            // during the test is ignored.
            UnityEngine.Application.LogCallback record = (message, stack, type) =>
            {
                if (message.StartsWith("[Social] Achievement "))
                {
                    reports.Add(message);
                }
            };
            // Subscribed before any building so every report is seen; removed in finally so later
            // tests do not feed this list.
            UnityEngine.Application.logMessageReceived += record;
            try
            {
                // A large credit so three builds and twelve upgrades never run short.
                GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet().Earn(new Number(1e9), CurrencyEarnSource.RewardedVideo);
                foreach (var stadium in new[] { "Workstation2", "Workstation3", "Workstation4" })
                {
                    Assert.Null(host.Execute("tap MapView/managementCenter"));
                    Assert.Null(host.Execute("click unlockablesContainer/" + stadium + "/buildButton"));
                    host.Wait(1);
                }
                // Building all three stadiums reports the build achievement once, at 100, and
                // nothing else.
                Assert.Equal(new[] { "[Social] Achievement achievement_build_stadium progress 100" }, reports);

                Assert.Null(host.Execute("tap MapView/Workstation2"));
                // The twelve upgrade clicks are not checked one by one; only the report that
                // follows them is.
                for (int i = 0; i < 12; i++)
                {
                    host.Execute("click upgradeIncomeButton/button");
                }
                Assert.Null(host.Execute("click MapAttractionUIView(Clone)/closeButton"));
                Assert.Equal("[Social] Achievement achievement_upgrade_stadium progress 100", reports.Last());
                // Two reports in total: the build report is not repeated by the upgrades.
                Assert.Equal(2, reports.Count);

                // The city achievement is checked against the cities available when tracking starts, so the next start reports it.
                Assert.Null(host.Execute("click OpenCityManagementButton"));
                Assert.Null(host.Execute("click citiesContainer/Map1/Unlocked/currencyButton"));
                // Waits up to 30 seconds for Map1's context to exist and finish initializing.
                Assert.True(host.RunUntil(() => GameContext.Current?.Id == MapId.Map1 && GameContext.Current.Initialized, 30));
                Restart(host, folder);
                // After the restart the city achievement is reported, making three reports.
                Assert.Equal("[Social] Achievement achievement_build_city progress 100", reports.Last());
                Assert.Equal(3, reports.Count);
                // Every configured achievement ends up among the completed ids in the save.
                Assert.Equal(RemoteAchievementSettings.Instance.Achievements.Select(x => x.Id).OrderBy(x => x),
                    Persistence.GameSaveFile.Model.GameSessionData.AchievementData.CompletedAchievementIds.OrderBy(x => x));

                // A second restart with everything completed adds no report.
                Restart(host, folder);
                Assert.Equal(3, reports.Count);
            }
            finally
            {
                UnityEngine.Application.logMessageReceived -= record;
            }
        }

        /// <summary>
        /// Pauses the host so it writes its save, waits up to ten seconds for the file's write time
        /// to change, then boots a new host on the same folder. The wait makes the new start read
        /// the save written by this pause, not an older one.
        /// </summary>
        private static void Restart(GameHost host, string folder)
        {
            var save = System.IO.Path.Combine(folder, Persistence.GameSaveFileName);
            var written = System.IO.File.GetLastWriteTimeUtc(save);
            host.Execute("pause");
            Assert.True(host.RunUntil(() => System.IO.File.GetLastWriteTimeUtc(save) != written, 10));
            GameBoot.Start(folder);
        }

        /// <summary>
        /// Starts with a remote calendar config whose schedules put their two events within two seconds.
        /// </summary>
        private static GameHost StartWithSoonCalendarEvents(out Newtonsoft.Json.Linq.JObject shipped)
        {
            shipped = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(UnityEngine.Resources.RootPath, "RemoteConfig/CalendarSettings.json")));
            // Deep copy so the shipped JSON stays untouched for the restore in the finally blocks.
            var soon = (Newtonsoft.Json.Linq.JObject)shipped.DeepClone();
            // A two-unit schedule with no extra time, and exactly two events per schedule (min and
            // max both 2).
            soon["generalSettings"]["ScheduleDuration"] = 2;
            soon["generalSettings"]["ExtraPercentOverEventTime"] = 0;
            soon["generalSettings"]["EventsPerScheduleMin"] = 2;
            soon["generalSettings"]["EventsPerScheduleMax"] = 2;
            // Seeds the save so the tutorial schedule counts as already triggered, and passes the
            // patched settings as the remote config's CalendarSettings.
            return OfferJobTests.StartWithTutorialDone(save => save["gameSessionData"]["sportsCalendar"] = new Newtonsoft.Json.Linq.JObject { ["WasTutorialScheduleTriggered"] = true },
                new Newtonsoft.Json.Linq.JObject { ["CalendarSettings"] = soon });
        }

        /// <summary>
        /// Presses the accept button of the event's row (the rows follow the schedule's order and share one name).
        /// </summary>
        private static void PressEvent(GameHost host, ICalendarEventModel calendarEvent)
        {
            // Finds the event's position in the active schedule. An event that is not in it gives
            // -1, and the row lookup below then throws.
            int index = System.Array.IndexOf(GameContext.Current.CalendarManager.Model.ActiveSchedule.Events, calendarEvent);
            var row = GameHost.Find("CalendarUIView(Clone)/scheduleView/eventsContainer").GetComponentsInChildren<CalendarEventUIView>()[index];
            // The button's onClick is invoked directly because a path command cannot tell the
            // same-named rows apart.
            row.transform.Find("interactButton").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
            // Lets a tenth of a second pass so the press takes effect before the caller checks.
            host.Wait(0.1f);
        }

        private static void RestoreCalendarConfig(GameHost host, Newtonsoft.Json.Linq.JObject shipped)
        {
            // Writes the shipped calendar settings into the remote-config file in the current data
            // folder, then resumes the host. The callers run this from finally, so a failed
            // assertion still puts the config back.
            System.IO.File.WriteAllText(System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "remote-config.json"), new Newtonsoft.Json.Linq.JObject { ["CalendarSettings"] = shipped }.ToString());
            host.Execute("resume");
        }

        [Fact]
        public void TheCalendarOpensTheScheduleAndADueEventGrantsItsBoostAndTheScheduleReward()
        {
            var host = StartWithSoonCalendarEvents(out var shipped);
            try
            {
                var calendar = GameContext.Current.CalendarManager.Model;
                // Waits up to 300 seconds for any event of the schedule to become available.
                Assert.True(host.RunUntil(() => calendar.ActiveSchedule.Events.Any(x => x.Available), 300));
                Assert.Null(host.Execute("click OpenCalendarButton"));
                // The view shows one row per event of the active schedule.
                Assert.Equal(calendar.ActiveSchedule.Events.Length, GameHost.Find("CalendarUIView(Clone)/scheduleView/eventsContainer").GetComponentsInChildren<CalendarEventUIView>().Length);

                var due = calendar.ActiveSchedule.Events.First(x => x.Available);
                PressEvent(host, due);
                Assert.True(due.BoostActive);
                var boosts = Persistence.GameSaveFile.Model.GameSessionData.TimedBoostManagerData;
                // Exactly one timed boost must exist across the income, round-time and guest-rate
                // lists.
                var boost = boosts.ActiveIncomeBoosts.Concat(boosts.ActiveRoundTimeBoosts).Concat(boosts.ActiveGuestRateBoosts).Single();
                Assert.Equal((due.MapId, due.WorkstationId, due.BoostMultiplier), (boost.MapId, boost.WorkstationId, boost.Multiplier));
                // The boost's remaining duration may be up to one second under the event's
                // duration, allowing for time passed since the press.
                Assert.InRange(boost.Duration, due.BoostDuration - 1, due.BoostDuration);
                // The hard wallet starts at zero, so it must now hold exactly the schedule's
                // reward.
                Assert.Equal(calendar.ActiveSchedule.HardCurrencyReward, Hard.Current);

                // The reward is paid once a schedule: the next event accepted pays nothing more.
                Assert.True(host.RunUntil(() => calendar.ActiveSchedule.Events.Any(x => x.Available), 300));
                PressEvent(host, calendar.ActiveSchedule.Events.First(x => x.Available));
                // With two events per schedule, accepting the second leaves every event triggered.
                Assert.True(calendar.ActiveSchedule.Events.All(x => x.BoostTriggered));
                Assert.Equal(calendar.ActiveSchedule.HardCurrencyReward, Hard.Current);
            }
            finally
            {
                RestoreCalendarConfig(host, shipped);
            }
        }

        /// <summary>
        /// Builds the rest of Map0's stadiums and moves on to Map1.
        /// </summary>
        private static void MoveToMap1(GameHost host)
        {
            // Credits enough to build the three remaining stadiums. The taps are not asserted;
            // only the build clicks are.
            GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet().Earn(new Number(1e6), CurrencyEarnSource.RewardedVideo);
            foreach (var stadium in new[] { "Workstation2", "Workstation3", "Workstation4" })
            {
                host.Execute("tap MapView/managementCenter");
                Assert.Null(host.Execute("click unlockablesContainer/" + stadium + "/buildButton"));
                host.Wait(1);
            }
            Assert.Null(host.Execute("click OpenCityManagementButton"));
            Assert.Null(host.Execute("click citiesContainer/Map1/Unlocked/currencyButton"));
            // Waits up to 30 seconds for Map1's context to exist and finish initializing.
            Assert.True(host.RunUntil(() => GameContext.Current?.Id == MapId.Map1 && GameContext.Current.Initialized, 30));
        }

        [Fact]
        public void AfterACityChangeOneClickAcceptsOnlyTheNewCitysEvent()
        {
            var host = StartWithSoonCalendarEvents(out var shipped);
            int accepted = 0;
            // Counts log lines announcing an accepted schedule event. It adds 1 for each exact
            // match and 0 for any other message.
            void Count(string condition, string stackTrace, UnityEngine.LogType type) => accepted += condition == "Sending event ScheduleEventAccepted" ? 1 : 0;
            try
            {
                var previous = GameContext.Current.CalendarManager.Model;
                // Waits until every Map0 event is available before opening the calendar and
                // backing out, then leaves the city.
                Assert.True(host.RunUntil(() => previous.ActiveSchedule.Events.All(x => x.Available), 300));
                Assert.Null(host.Execute("click OpenCalendarButton"));
                host.Execute("back");
                MoveToMap1(host);

                var calendar = GameContext.Current.CalendarManager.Model;
                Assert.True(host.RunUntil(() => calendar.ActiveSchedule.Events.Any(x => x.Available), 300));
                Assert.Null(host.Execute("click OpenCalendarButton"));
                // Subscribed only just before the press, so log lines from Map0 and the move are
                // not counted.
                UnityEngine.Application.logMessageReceived += Count;
                PressEvent(host, calendar.ActiveSchedule.Events.First(x => x.Available));

                var boosts = Persistence.GameSaveFile.Model.GameSessionData.TimedBoostManagerData;
                // One press on Map1 must produce exactly one boost and exactly one accepted-event
                // log line.
                Assert.Single(boosts.ActiveIncomeBoosts.Concat(boosts.ActiveRoundTimeBoosts).Concat(boosts.ActiveGuestRateBoosts));
                Assert.Equal(1, accepted);
            }
            finally
            {
                UnityEngine.Application.logMessageReceived -= Count;
                RestoreCalendarConfig(host, shipped);
            }
        }

        [Fact]
        public void AcceptingAnEventOfAnotherMapSwitchesToThatMap()
        {
            var host = StartWithSoonCalendarEvents(out var shipped);
            try
            {
                MoveToMap1(host);
                // After the move, every event of Map1's active schedule belongs to Map1.
                Assert.All(GameContext.Current.CalendarManager.Model.ActiveSchedule.Events, x => Assert.Equal(MapId.Map1, x.MapId));

                Assert.Null(host.Execute("click OpenCityManagementButton"));
                // Switches back to Map0 through city management and waits up to 30 seconds for its
                // context to initialize.
                Assert.Null(host.Execute("click citiesContainer/Map0/Available/button"));
                Assert.True(host.RunUntil(() => GameContext.Current?.Id == MapId.Map0 && GameContext.Current.Initialized, 30));

                var calendar = GameContext.Current.CalendarManager.Model;
                Assert.True(host.RunUntil(() => calendar.ActiveSchedule.Events.Any(x => x.Available), 300));
                var due = calendar.ActiveSchedule.Events.First(x => x.Available);
                Assert.Null(host.Execute("click OpenCalendarButton"));
                PressEvent(host, due);
                Assert.True(due.BoostActive);
                // Pressing the due event from Map0 must bring the game back to Map1, both in the
                // context and in the session's active map.
                Assert.True(host.RunUntil(() => GameContext.Current?.Id == MapId.Map1 && GameContext.Current.Initialized, 30));
                Assert.Equal(MapId.Map1, GameSession.Current.ActiveMapId);
            }
            finally
            {
                RestoreCalendarConfig(host, shipped);
            }
        }
    }
}
