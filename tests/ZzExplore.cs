using System;
using System.IO;
using System.Linq;
using Lormero.Host;
using UnityEngine;
using Xunit;

namespace Lormero.Tests
{
    public class ZzExplore
    {
        [Fact]
        public void Explore()
        {
            var log = new System.Text.StringBuilder();
            Application.logMessageReceived += (m, st, t) => log.AppendLine(t + ": " + m + (t == LogType.Exception ? "\n" + st : ""));
            var host = OfferJobTests.StartWithTutorialDone();
            host.Wait(1);
            var o = new System.Text.StringBuilder();
            GameSession.Current.Player.WalletsManager.GetActiveSoftCurrencyWallet().Earn(new Number(100000), CurrencyEarnSource.RewardedVideo);
            o.AppendLine("mc: " + host.Execute("tap MapView/managementCenter"));
            o.AppendLine("build: " + host.Execute("click unlockablesContainer/Workstation2/buildButton"));
            host.Wait(1);
            o.AppendLine("ent: " + host.Execute("tap MapView/entrance"));
            o.AppendLine(host.Show("MapEntranceUIView(Clone)"));
            foreach (var q in GameContext.Current.QuestManager.Model.TrackedQuests) o.AppendLine(q.Id + " " + q.CurrentProgress + "/" + q.Goal + " " + q.IsRewardAvailable);
            File.WriteAllText("/tmp/j13/e2.txt", o + "\n-----\n" + log);
        }
    }
}
