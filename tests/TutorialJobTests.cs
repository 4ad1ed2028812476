using System;
using System.Linq;
using Lormero.Host;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Lormero.Tests
{
    public class TutorialJobTests
    {
        private readonly ITestOutputHelper output;

        public TutorialJobTests(ITestOutputHelper output) => this.output = output;

        private static TutorialSequenceData Main => Persistence.GameSaveFile.Model.GameSessionData.Tutorial.Main;

        /// <summary>Reads the companion's speech to its end, as a player taps through it.</summary>
        private static void Talk(GameHost host)
        {
            for (int i = 0; i < 20 && Bubble() != null; i++)
            {
                host.Wait(1.5f);
                if (Bubble() != null)
                {
                    host.Execute("click " + Bubble());
                }
            }
        }

        private static string Bubble() => new[] { "TutorialCompanionBigUIView", "TutorialCompanionSmallUIView", "TutorialCompanionSmallCustomUIView" }
            .FirstOrDefault(x => GameHost.Find(x) != null);

        /// <summary>Taps through the companion's speeches until the condition holds.</summary>
        private static bool TalkUntil(GameHost host, Func<bool> condition, float seconds = 60)
        {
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

        private static bool At(TutorialStepId id) => Main.ActiveStep.StepId == id;

        [Fact]
        public void Scratch()
        {
            var host = GameBoot.Start();
            Assert.True(TalkUntil(host, () => At(TutorialStepId.StadiumUpgrade) && Bubble() == null));
            Assert.Null(host.Execute("tap Workstation1"));
            for (int i = 0; i < 4; i++)
            {
                Assert.Null(host.Execute("click upgradeIncomeButton"));
            }
            Assert.True(TalkUntil(host, () => Main.ActiveStep.Completed && Bubble() == null));
            Assert.Null(host.Execute("click MapAttractionUIView(Clone)/closeButton"));
            Assert.True(TalkUntil(host, () => At(TutorialStepId.EntranceUpgrade) && Bubble() == null));
            Assert.Null(host.Execute("tap entrance"));
            Assert.Null(host.Execute("click upgradeRoundTimeButton"));
            Assert.True(TalkUntil(host, () => Main.ActiveStep.Completed && Bubble() == null));
            Assert.Null(host.Execute("click MapEntranceUIView(Clone)/closeButton"));
            Assert.True(TalkUntil(host, () => At(TutorialStepId.TimedGenerator) && Bubble() == null));
            Assert.Null(host.Execute("tap TimedGenerator"));
            Assert.True(TalkUntil(host, () => At(TutorialStepId.BuildSecondStadium) && Bubble() == null));
            Assert.Null(host.Execute("tap managementCenter"));
            Assert.Null(host.Execute("click unlockablesContainer/Workstation2/buildButton"));
            Assert.True(TalkUntil(host, () => At(TutorialStepId.FirstPrestige) && Bubble() == null));
            GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet().Earn(new Number(100000), CurrencyEarnSource.RewardedVideo);
            Assert.Null(host.Execute("tap managementCenter"));
            Assert.Null(host.Execute("click unlockablesContainer/Workstation3/buildButton"));
            Assert.True(TalkUntil(host, () => Main.ActiveStep.Substep > 0 || GameHost.Find("OpenCityManagementButton") != null && Bubble() == null, 10));
            output.WriteLine(host.Execute("click OpenCityManagementButton") ?? "opened");
            host.Wait(1);
            host.Wait(1);
            output.WriteLine(host.Execute("click citiesContainer/Map1/Unlocked/currencyButton") ?? "clicked");
            host.Wait(5);
            foreach (var o in GameHost.AllObjects().Where(o => o.name.StartsWith("TutorialCompanion"))) output.WriteLine($"{GameHost.PathOf(o)} self {o.activeSelf} hier {o.activeInHierarchy} alive {o != null} scene {o.scene.name}");
            Assert.True(TalkUntil(host, () => Main.Completed, 30));
        }
    }
}
