/*
 * Unit-tests QuestManagerModel and AchievementManagerModel on in-memory fakes instead of a running
 * game. Quest progress comes from trackers with a goal of 3, created by a factory that records
 * them by quest id, and a single shared requirement. Quest settings hold a settable list, and the
 * generation info's real WalletsManager supplies the hard wallet that rewards are paid into. Tests
 * move state by setting fields and calling EvaluateProgress or Complete, then check the rewards
 * paid, the balance, completion, and which quest is tracked next. The achievement test uses one
 * class as settings and both factories, and a reporter that counts completions while forwarding
 * them to SocialAchievementReporter.
 */
#pragma warning disable CS0067
using System;
using System.Collections.Generic;
using System.Linq;
using Lormero;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    public class QuestTests
    {
        /// <summary>
        /// Complete once Progress reaches 3. StartTracking evaluates at once, and every later
        /// EvaluateProgress raises completion again while complete, so the model sees repeated
        /// completion events.
        /// </summary>
        private class Tracker : IQuestTracker
        {
            public event Action OnQuestCompleted;
            public event Action OnQuestProgress;
            public int Progress;
            public Number CurrentProgress => Progress;
            public Number Goal => 3;
            public bool IsComplete => Progress >= 3;
            public Sprite Icon => null;
            public Color IconBackgroundColor => default(Color);
            public void StartTracking() => EvaluateProgress();
            public void StopTracking() { }
            public void Dispose() { }

            public void EvaluateProgress()
            {
                OnQuestProgress?.Invoke();
                if (IsComplete)
                {
                    OnQuestCompleted?.Invoke();
                }
            }
        }

        /// <summary>
        /// Starts incomplete. Complete sets the flag before raising the event, so handlers already
        /// read IsComplete as true.
        /// </summary>
        private class Requirement : IRequirementTracker
        {
            public event Action OnRequirementCompleted;
            public RequirementId Id => RequirementId.StadiumBuiltRequirement;
            public bool IsComplete { get; private set; }
            public void StartTracking() { }
            public void StopTracking() { }
            public void Dispose() { }

            public void Complete()
            {
                IsComplete = true;
                OnRequirementCompleted?.Invoke();
            }
        }

        /// <summary>
        /// Creating a quest tracker replaces any earlier one under the same id, so Quests[id] is
        /// always the latest. Every requirement of every quest gets the one shared Requirement, so
        /// a single Complete meets them all.
        /// </summary>
        private class Trackers : IQuestTrackerFactory, IRequirementTrackerFactory
        {
            public readonly Dictionary<int, Tracker> Quests = new Dictionary<int, Tracker>();
            public readonly Requirement Requirement = new Requirement();

            public IQuestTracker Create(QuestData data) => Quests[data.Id] = new Tracker();
            public IRequirementTracker Create(RequirementData data) => Requirement;
        }

        private class Settings : IQuestSettings
        {
            public event Action OnUpdate;
            public IReadOnlyList<QuestData> Quests { get; set; }
        }

        private class GenerationInfo : ICurrencyGenerationInfo
        {
            public event ProductionChangedHandler OnProductionChanged;
            public MapId MapId => MapId.Map0;
            /// <summary>
            /// Built from a fresh PlayerData. The first test relies on its hard wallet starting at
            /// zero, since one reward of 5 must leave exactly 5.
            /// </summary>
            public IWalletsProvider WalletsProvider { get; } = new WalletsManager(new PlayerData());
            public ISoftCurrencyWalletModel SoftCurrencyWallet => null;
            public HardCurrencyWallet HardCurrencyWallet => WalletsProvider.HardCurrencyWallet;
            public Number GetAttractionsProductionPerSecond() => Number.Zero;
            public Number GetTotalProductionPerSecond() => Number.Zero;
            public Number GetAttractionsProductionPerSecondNoBoost() => Number.Zero;
            public Number GetTotalProductionPerSecondNoBoost() => Number.Zero;
        }

        /// <summary>
        /// Every quest shares one category, a goal of 3, a hard-currency reward and one
        /// stadium-built requirement, so quest 2 can only follow quest 1.
        /// </summary>
        private static QuestData Quest(int id, int reward) =>
            new QuestData(id, QuestCategoryId.TennisTicketLevel, 3, new Currency(reward, CurrencyType.Hard, MapId.Invalid), "Quests/title", "Quests/description",
                new[] { new RequirementData(RequirementId.StadiumBuiltRequirement, 1) });

        [Fact]
        public void CompletedQuestRewardIsClaimedOnceAndTheNextQuestOfItsCategoryFollows()
        {
            var trackers = new Trackers();
            var info = new GenerationInfo();
            var progress = new QuestProgressData();
            var model = new QuestManagerModel(progress, new Settings { Quests = new[] { Quest(1, 5), Quest(2, 8) } },
                new ActiveQuestFactory(trackers, trackers, progress, info));
            var rewards = new List<AbsoluteCurrency>();
            int updates = 0;
            model.OnQuestRewarded += rewards.Add;
            model.OnTrackedQuestsUpdated += () => updates++;
            model.Initialize();
            // Events raised during Initialize are discarded, so the count below only covers what
            // follows.
            updates = 0;

            // Only the first quest of the category is tracked; quest 2 waits behind it.
            IActiveQuestModel quest = model.TrackedQuests.Single();
            Assert.Equal(1, quest.Id);
            Assert.True(model.HasRemainingRequirements);

            // The goal alone is not enough while the unlock requirement is unmet.
            trackers.Quests[1].Progress = 3;
            trackers.Quests[1].EvaluateProgress();
            Assert.False(model.AnyRewardAvailable);
            // A grant requested before the requirement is met pays nothing.
            model.GrantReward(1);
            Assert.Empty(rewards);

            trackers.Requirement.Complete();
            Assert.True(quest.IsRequirementComplete);
            Assert.False(model.HasRemainingRequirements);
            Assert.True(model.AnyRewardAvailable);
            // Meeting the requirement raises exactly one tracked-quests update.
            Assert.Equal(1, updates);

            model.GrantReward(1);
            // The second grant for the same quest is ignored: one reward of 5, and 5 in the
            // wallet.
            model.GrantReward(1);

            Assert.Single(rewards);
            Assert.Equal(5, rewards[0].IntValue);
            Assert.Equal(5, info.HardCurrencyWallet.Current);
            Assert.True(model.IsQuestComplete(1));
            // The claimed quest is marked complete, and the next quest of its category takes its
            // place with no reward pending.
            Assert.Equal(2, model.TrackedQuests.Single().Id);
            Assert.False(model.AnyRewardAvailable);
        }

        [Fact]
        public void LastQuestOfACategoryStaysTrackedAsComplete()
        {
            var trackers = new Trackers();
            // Quest 1 is already recorded as completed when the model starts.
            var progress = new QuestProgressData(new HashSet<int> { 1 });
            var model = new QuestManagerModel(progress, new Settings { Quests = new[] { Quest(1, 5) } },
                new ActiveQuestFactory(trackers, trackers, progress, new GenerationInfo()));
            model.Initialize();
            trackers.Requirement.Complete();
            trackers.Quests[1].Progress = 3;
            trackers.Quests[1].EvaluateProgress();

            // With no later quest in its category, the completed quest stays tracked and offers no
            // reward again.
            Assert.True(model.IsQuestComplete(model.TrackedQuests.Single().Id));
            Assert.False(model.AnyRewardAvailable);
        }

        /// <summary>
        /// Raises completion on every evaluation while IsComplete is set, so duplicate completions
        /// reach the model.
        /// </summary>
        private class AchievementTracker : IAchievementTracker
        {
            public event Action OnAchievementCompleted;
            public bool IsComplete { get; set; }
            public void StartTracking() => EvaluateProgress();
            public void StopTracking() { }
            public void Dispose() { }

            public void EvaluateProgress()
            {
                if (IsComplete)
                {
                    OnAchievementCompleted?.Invoke();
                }
            }
        }

        private class AchievementSource : IAchievementSettings, IActiveAchievementFactory, IAchievementTrackerFactory
        {
            public event Action OnUpdate;
            public readonly AchievementTracker Tracker = new AchievementTracker();
            /// <summary>
            /// One achievement, id 7, with platform id "test_achievement_7" and category
            /// BuildStadium.
            /// </summary>
            public IReadOnlyList<AchievementData> Achievements { get; } = new[] { new AchievementData(7, "test_achievement_7", "", AchievementCategoryId.BuildStadium, 2) };
            public IActiveAchievementModel Create(AchievementData data) => new ActiveAchievementModel(data, this);
            /// <summary>
            /// Every active achievement gets the same shared tracker instance.
            /// </summary>
            IAchievementTracker IAchievementTrackerFactory.Create(AchievementData data) => Tracker;
            /// <summary>
            /// Raises the settings update the way a remote refresh would.
            /// </summary>
            public void Update() => OnUpdate?.Invoke();
        }

        private class CountingReporter : IAchievementReporter
        {
            public int Count;

            /// <summary>
            /// Counts completion reports, then forwards them to the shared Social reporter so
            /// ReportedProgress can be checked.
            /// </summary>
            public void ReportAchievementComplete(string platformAchievementId, Action<bool> callback = null)
            {
                Count++;
                SocialAchievementReporter.Instance.ReportAchievementComplete(platformAchievementId, callback);
            }

            public void ReportAchievementProgress(string platformAchievementId, double progress, Action<bool> callback = null) =>
                SocialAchievementReporter.Instance.ReportAchievementProgress(platformAchievementId, progress, callback);
        }

        [Fact]
        public void AchievementReachingItsTargetIsReportedOnce()
        {
            var source = new AchievementSource();
            var progress = new AchievementProgressData();
            var reporter = new CountingReporter();
            var model = new AchievementManagerModel(progress, source, source, reporter);
            model.Initialize();
            // Nothing is reported at initialization, because the tracker is not complete.
            Assert.False(Social.ReportedProgress.ContainsKey("test_achievement_7"));

            source.Tracker.IsComplete = true;
            source.Tracker.EvaluateProgress();
            source.Tracker.EvaluateProgress();
            // Completion is raised twice and the settings are refreshed, yet the report must
            // happen once.
            source.Update();

            Assert.Equal(1, reporter.Count);
            // The report is recorded at 100. The id is stored as completed and the achievement is
            // no longer tracked.
            Assert.Equal(100.0, Social.ReportedProgress["test_achievement_7"]);
            Assert.Contains(7, progress.CompletedAchievementIds);
            Assert.Empty(model.TrackedAchievements);
        }
    }
}
