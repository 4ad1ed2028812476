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
            output.WriteLine(host.Execute("tap Workstation1") ?? "tapped");
            host.Wait(1);
            output.WriteLine(host.Show(null));
        }
    }
}
