using System.Linq;
using Lormero.Host;
using Xunit;
using Zaldetro.Api;

namespace Lormero.Tests
{
    public class QuestJobTests
    {
        private const string Quests = "QuestsUIView(Clone)/questTabContents/questsContainer";

        private static QuestManagerModel Model => GameContext.Current.QuestManager.Model;
        private static HardCurrencyWallet Hard => GameSession.Current.Player.WalletsManager.HardCurrencyWallet;

        private static string Row(int questId)
        {
            var row = GameHost.Find(Quests).GetComponentsInChildren<QuestUIElement>().Single(x => x.Quest.Id == questId);
            return GameHost.PathOf(row.gameObject);
        }

        [Fact]
        public void TheQuestsButtonListsTheMapsQuestsAndBuildingOrUpgradingCompletesThemForOneRewardEach()
        {
            var host = OfferJobTests.StartWithTutorialDone();
            Assert.Null(host.Execute("click OpenQuestsButton"));
            var progress = GameHost.Find(Quests).GetComponentsInChildren<QuestUIElement>()
                .Select(x => (x.Quest.Id, x.transform.Find("QuestUIElementStateInProgress/fillBarUI/progressText").GetComponent<TMPro.TMP_Text>().text)).OrderBy(x => x.Id);
            Assert.Equal(Model.TrackedQuests.Select(x => (x.Id, $"{x.CurrentProgress}/{x.Goal}")).OrderBy(x => x.Id), progress);
            Assert.Equal(RemoteQuestSettings.Instance.Quests.Select(x => x.Id).OrderBy(x => x), Model.TrackedQuests.Select(x => x.Id).OrderBy(x => x));
            Assert.Null(host.Execute("click QuestsUIView(Clone)/closeButton"));

            GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet().Earn(new Number(10000), CurrencyEarnSource.RewardedVideo);
            Assert.Null(host.Execute("tap MapView/managementCenter"));
            Assert.Null(host.Execute("click unlockablesContainer/Workstation2/buildButton"));
            host.Wait(1);
            Assert.Null(host.Execute("tap MapView/entrance"));
            Assert.Null(host.Execute("click upgradeRoundTimeButton/button"));
            Assert.Null(host.Execute("click upgradeRoundTimeButton/button"));
            Assert.Null(host.Execute("click MapEntranceUIView(Clone)/closeButton"));
            var done = Model.TrackedQuests.Where(x => x.IsRewardAvailable).Select(x => x.Id).OrderBy(x => x).ToArray();
            Assert.Equal(new[] { 1, 3 }, done);

            Assert.Null(host.Execute("click OpenQuestsButton"));
            int expected = 0;
            foreach (var id in done)
            {
                expected += RemoteQuestSettings.Instance.Quests.Single(x => x.Id == id).Reward.Value;
                Assert.Null(host.Execute("click " + Row(id) + "/QuestUIElementStateInProgress/claimButton"));
                Assert.Equal(expected, Hard.Current);
                host.Wait(1);
                Assert.Null(host.Execute("click feedbackContainer/EarnedItemView(Clone)/closeButton"));
                Assert.True(host.RunUntil(() => !GameSession.Current.UIManager.ItemEarnedFeedback.IsAnimating, 5));
            }
            Assert.Null(host.Execute("click " + Row(done[0]) + "/QuestUIElementStateCompleted"));
            Model.GrantReward(done[0]);
            Assert.Equal(expected, Hard.Current);
            Assert.Equal(done, Persistence.GameSaveFile.Model.GameSessionData.QuestData.CompletedQuestIds.OrderBy(x => x));

            int shown = ZaldetroAdvert.Shown.Count;
            Assert.Null(host.Execute("click QuestsUIView(Clone)/closeButton"));
            Assert.Equal(shown + 1, ZaldetroAdvert.Shown.Count);
            Assert.Equal("interstitial", ZaldetroAdvert.Shown.Last());
        }

        [Fact]
        public void AnUnfinishedQuestPaysNothingAndClosingShowsNoInterstitial()
        {
            var host = OfferJobTests.StartWithTutorialDone();
            Assert.Null(host.Execute("click OpenQuestsButton"));
            host.Execute("click " + Row(1) + "/QuestUIElementStateInProgress/claimButton");
            Assert.Equal(0, Hard.Current);
            Assert.Empty(Persistence.GameSaveFile.Model.GameSessionData.QuestData.CompletedQuestIds);

            int shown = ZaldetroAdvert.Shown.Count;
            Assert.Null(host.Execute("click QuestsUIView(Clone)/closeButton"));
            Assert.Equal(shown, ZaldetroAdvert.Shown.Count);
        }
    }
}
